/*
 * Describes a cable channel record for storage and the property grid: general packaging data,
 * mechanical data and dimensions, with attributes setting each label, category and order.
 * Packaging count and segment length are kept positive. LengthInBox turns the packaging count into
 * metres according to BoxMeasureUnit. ObjectType links the record to SpecCableCanalRefToDb.
 */
using System;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;

namespace Galmeria.SCS.DbObjects
{
    /// <summary>
    /// Кабельный канал. Единица хранения.
    /// </summary>
    [DataType(Name = "ScsCabelCanal",
        Text = "Короба",
        Category = @"Кабеленесущие системы\Короба"
        )]
	public class DbScsCabelCanal:DbScsCanal
	{
        #region Data

        #region 1. Общие параметры

        /// <summary>
        /// Static, so the empty reference set through SetEmptyObject on any instance is shared by
        /// all cable channel records and read through EmptyObjRef.
        /// </summary>
        private static IDbObject _dbEmptyRef;

        private string _Mass = "";

        private ScsBoxMeasureUnit _boxMeasureUnit;

        /// <summary>
        /// вернем тип класса - в соответствии с категориями!
        /// </summary>
        /// <returns></returns>
        public override Type ObjectType()
        {
            return typeof (SpecCableCanalRefToDb);
        }

        public override string ToString()
        {
            return DbName;
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }
        public static IDbObject EmptyObjRef => _dbEmptyRef;


        [DataFieldPrimitive(Text = "Единица измерения в упаковке", Category = "1. Общие параметры", DefaultValue = ScsBoxMeasureUnit.IN_METERS)]
        [PropertyOrder(108)]
        public ScsBoxMeasureUnit BoxMeasureUnit
        {
            get { return _boxMeasureUnit; }
            set { _boxMeasureUnit = value; }
        }
        /// <summary>
        /// Integer view of BoxMeasureUnit; any int is cast back as is, and a value matching neither
        /// unit makes LengthInBox throw ArgumentOutOfRangeException.
        /// </summary>
        public int BoxMeasureUnitDbEnum
        {
            get => (int) BoxMeasureUnit;
            set { BoxMeasureUnit = (ScsBoxMeasureUnit)value; }
        }

        private double _countPerBox = 1;
        /// <summary>
        /// кол-во в упаковке
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitiveAttribute(Text = "Кол-во в упаковке, м", Category = "1. Общие параметры", DefaultValue = 1.0, DynamicPropertyText = true)]
        public double CountPerBox
        {

            // A non-positive count reads and stores as 1, e.g. setting 0 or -5 yields 1, so
            // LengthInBox does not multiply by zero or a negative.
            get => _countPerBox <= 0 ? 1 : _countPerBox;

            set
            {
                if (value > 0)
                    _countPerBox = value;
                else
                    _countPerBox = 1;
            }
        }

        /// <summary>
        /// Label for CountPerBox: pieces when packaging is counted in segments, metres otherwise.
        /// </summary>
        public string CountPerBoxText
        {
            get
            {
                if (BoxMeasureUnit == ScsBoxMeasureUnit.IN_SEGMENTS)
                    return "Кол-во в упаковке, шт";
                else
                    return "Кол-во в упаковке, м";
            }
        }

        /// <summary>
        /// Metres of channel per package: the count itself for IN_METERS, or count times segment
        /// length for IN_SEGMENTS, e.g. 10 segments of 2 m give 20 m.
        /// </summary>
        public double LengthInBox
        {
            get
            {
                switch (BoxMeasureUnit)
                {
                    case ScsBoxMeasureUnit.IN_METERS:
                        return CountPerBox;
                    case ScsBoxMeasureUnit.IN_SEGMENTS:
                        return CountPerBox * SegLength;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

            }
        }
        #endregion 1. Общие параметры

        #region 3. Механические данные
        /// <summary>
        /// масса
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = "Масса", Category = "3. Механические данные")]
        public override string Mass
        {
            get { return _Mass; }
            set { _Mass = value; }
        }

        /// <summary>
        /// Defaults to true, matching the DefaultValue in its attribute, while the partition flag
        /// below defaults to false.
        /// </summary>
        private bool _coverInKit = true;
        /// <summary>
        /// Крышка в комплекте
        /// </summary>
        [DataFieldPrimitive(Text = "Крышка в комплекте", Category = "3. Механические данные", DefaultValue = true)]
        [PropertyOrder(301)]
        public bool CoverInKit
        {
            get { return _coverInKit; }
            set { _coverInKit = value; }
        }

        private bool _partitionInKit;
        /// <summary>
        /// Перегородка в комплекте
        /// </summary>
        [DataFieldPrimitive(Text = "Перегородка в комплекте", Category = "3. Механические данные", DefaultValue = false)]
        [PropertyOrder(302)]
        public bool PartitionInKit
        {
            get { return _partitionInKit; }
            set { _partitionInKit = value; }
        }

        #endregion 3. Механические данные

        #region 4. Габариты
        /// <summary>
        /// Длина сегмента (для отрезка - это длина отрезка)
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = "Длина сегмента, м", Category = "4. Габариты")]
        public override double SegLength
        {
            // Same clamping as CountPerBox, applied to the base value: a non-positive length reads
            // and stores as 1 m.
            get => base.SegLength <= 0 ? 1 : base.SegLength;

            set
            {
                if (value > 0)
                    base.SegLength = value;
                else
                    base.SegLength = 1;
            }
        }

        /// <summary>
        /// Although named width, it is labelled and stored under the name CabelHeight as the
        /// channel height in millimetres.
        /// </summary>
        private double _cabelWidth;
        /// <summary>
        /// высота короба 
        /// </summary>
        [DataFieldPrimitive(Text = "Высота короба, мм", Category = "4. Габариты", Name = "CabelHeight")]
        [PropertyOrder(402)]
        public double CabelWidth
        {
            get { return _cabelWidth; }
            set { _cabelWidth = value; }
        }

        private double _cabelDepth;
        /// <summary>
        /// глубина короба 
        /// </summary>
        [DataFieldPrimitive(Text = "Глубина короба, мм", Category = "4. Габариты")]
        [PropertyOrder(403)]
        public double CabelDepth
        {
            get { return _cabelDepth; }
            set { _cabelDepth = value; }
        }


        #endregion 4. Габариты

        #endregion Data
    }
}
