/*
 * Catalogue record for canal covers. It names ScsCableCanalCover as its placed object type, holds
 * a shared empty-record reference, and keeps packaging and size data. CountPerBox and CoverLength
 * never report values at or below zero; they fall back to 1 instead. LengthInBox combines them
 * with BoxMeasureUnit into metres per box, which the placed cover uses to round quantities.
 */
using System;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Platform;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
    [DataType(Name = "DcCableCanalCover", Text = "Крышки", Category = "Кабеленесущие системы\\Короба")]
    public class DbCableCanalCover : DbAcadDbData
    {
        private ScsBoxMeasureUnit _boxMeasureUnit;
        /// <summary>
        /// Static, so SetEmptyObject on any instance replaces the single reference that EmptyObjRef
        /// returns for all covers.
        /// </summary>
        private static IDbObject _dbEmptyRef;

        public override Type ObjectType()
        {
            return typeof(ScsCableCanalCover);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        public override string ToString()
        {
            return DbName;
        }

        [DataFieldPrimitive(Text = "Единица измерения в упаковке", Category = "1. Общие параметры",
            DefaultValue = ScsBoxMeasureUnit.IN_METERS)]
        [PropertyOrder(108)]
        public ScsBoxMeasureUnit BoxMeasureUnit
        {
            get { return _boxMeasureUnit; }
            set { _boxMeasureUnit = value; }
        }
        
        /// <summary>
        /// Integer form of BoxMeasureUnit. The cast is unchecked, so an integer with no matching
        /// enum member is stored as is, and LengthInBox then throws ArgumentOutOfRangeException
        /// when read.
        /// </summary>
        public int BoxMeasureUnitDbEnum
        {
            get { return (int)BoxMeasureUnit; }
            set { BoxMeasureUnit = (ScsBoxMeasureUnit)value; }
        }
        
        private double _countPerBox = 1D;
        [DataFieldPrimitive(Text = "Кол-во в упаковке, м", Category = "1. Общие параметры", DefaultValue=1D,
            DynamicPropertyText = true)]
        [PropertyOrder(109)]
        public double CountPerBox
        {
            get
            {
                if (_countPerBox <= 0)
                    return 1;
                return _countPerBox;
            }
            set
            {
                // Zero or negative input is stored as 1; for example, assigning -5 leaves
                // CountPerBox at 1.
                if (value > 0)
                    _countPerBox = value;
                else
                    _countPerBox = 1;
            }
        }

        public string CountPerBoxText
        {
            get
            {
                // Only IN_SEGMENTS switches the label to pieces; every other unit is labelled in
                // metres.
                if (BoxMeasureUnit == ScsBoxMeasureUnit.IN_SEGMENTS)
                    return "Кол-во в упаковке, шт";
                else
                    return "Кол-во в упаковке, м" ;
            }
        }

        public double LengthInBox
        {
            get
            {
                // Metres per box. With IN_METERS the count is returned as is (50 gives 50 m). With
                // IN_SEGMENTS it is multiplied by the cover length (10 covers of 2 m give 20 m).
                // Any other unit throws.
                switch (BoxMeasureUnit)
                {
                    case ScsBoxMeasureUnit.IN_METERS:
                        return CountPerBox;
                    case ScsBoxMeasureUnit.IN_SEGMENTS:
                        return CountPerBox * CoverLength;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        
        private string _mass = string.Empty;

        [DataFieldPrimitive(Text = "Масса", Category = "2. Технические данные")]
        [PropertyOrder(202)]
        public override string Mass
        {
            get { return _mass ; }
            set { _mass = value; }
        }

        [DataFieldPrimitive(Text = "Ширина крышки, мм", Category = "4. Габариты")]
        [PropertyOrder(401)]
        public double CoverWidth { get; set; }

        private double _coverLength = 1;

        [DataFieldPrimitive(Text = "Длина крышки, м", Category = "4. Габариты")]
        [PropertyOrder(402)]
        public double CoverLength
        {
            get
            {
                // Zero or negative lengths read as 1, so LengthInBox for IN_SEGMENTS multiplies
                // two positive numbers.
                if (_coverLength <= 0)
                    return 1;
                return _coverLength;
            }
            set { _coverLength = value; }
        }
    }
}
