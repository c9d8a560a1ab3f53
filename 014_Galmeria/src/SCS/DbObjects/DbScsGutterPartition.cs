/*
 * Describes a tray partition catalogue entry with its packaging unit and count, partition height
 * and length, and mass as text. CountPerBox and PartitionLength read as 1 when their stored value
 * is not positive. In segment mode LengthInBox multiplies them to give metres per box, which
 * ScsGutterPartition uses when rounding up to whole boxes. The static empty-object reference and
 * ObjectType link the entry to ScsGutterPartition.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;

namespace Galmeria.SCS.DbObjects
{
    [DataType(Text = "Перегородки",
      Category = @"Кабеленесущие системы\Лотки\Секции прямые", ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
    public class DbScsGutterPartition : DbAcadDbData
    {
        // One empty-object reference for the whole class; it is set through SetEmptyObject on any
        // instance and read through EmptyObjRef.
        static private IDbObject _dbEmptyRef;
        private ScsBoxMeasureUnit _boxMeasureUnit;
        public override Type ObjectType()
        {
            return typeof(ScsGutterPartition);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }
        // The new modifier hides the inherited static, so callers must name DbScsGutterPartition
        // to get this class's empty object, as ScsGutterPartition.EmptyDbRef does.
        static public new IDbObject EmptyObjRef
        {
            get
            {
                return _dbEmptyRef;
            }
        }
        public override string ToString()
        {
            return DbName;
        }

        /// <summary>
        /// Указывает в чем измеряются объекты упакованные в одну коробку
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = "Единица измерения в упаковке",
            Category = "1. Общие параметры", DefaultValue = ScsBoxMeasureUnit.IN_METERS)]
        public ScsBoxMeasureUnit BoxMeasureUnit
        {
            get { return _boxMeasureUnit; }
            set { _boxMeasureUnit = value; }
        }
        public Int32 BoxMeasureUnitDbEnum
        {
            get { return (Int32)BoxMeasureUnit; }
            set { BoxMeasureUnit = (ScsBoxMeasureUnit)value; }
        }

        /// <summary>
        /// Количество перегородок в упаковке
        /// </summary>
        [DataFieldPrimitive(Text = "Кол-во в упаковке, м", Category = "1. Общие параметры", DefaultValue = 1d,
            DynamicPropertyText = true)]
        [PropertyOrder(109)]
        public double CountPerBox
        {
            get
            {
                if (_countPerBox <= 0) return 1;
                return _countPerBox;
            }
            set
            {
                // Non-positive input stores 1; for example, setting 0 and reading it back returns
                // 1.
                if (value > 0) _countPerBox = value;
                else _countPerBox = 1;
            }
        }


        /// <summary>
        /// Динамический текст параметра
        /// </summary>
        public string CountPerBoxText
        {
            get
            {
                // Only IN_SEGMENTS gives the pieces label; every other unit shows metres.
                if (BoxMeasureUnit == ScsBoxMeasureUnit.IN_SEGMENTS) return "Кол-во в упаковке, шт";
                else return "Кол-во в упаковке, м";
            }
        }
        double _countPerBox = 1;

        /// <summary>
        /// Длина перегородок в упаковке, пересчитанная в метры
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
                        // Example: IN_SEGMENTS with 5 partitions per box and PartitionLength 2
                        // gives 10 m per box; an unknown unit throws ArgumentOutOfRangeException.
                        return CountPerBox*PartitionLength;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        // Height has no guard or default and reads 0 until assigned.
        [DataFieldPrimitive(Text = "Высота перегородки, мм", Category = "4. Габариты")]
        [PropertyOrder(401)]
        public double PartitionHeight { get; set; }

        // DefaultValue 1d matches the field initializer, and the getter reads any stored value of
        // 0 or less as 1.
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = "Длина перегородки, м", Category = "4. Габариты", DefaultValue = 1d)]
        public double PartitionLength
        {
            get
            {
                if (_partitionLength <= 0) return 1;
                return _partitionLength;
            }
            set
            {
                // The setter keeps the raw value; only reading replaces non-positive values.
                _partitionLength = value;
            }
        }
        double _partitionLength = 1;

        private string _mass = "";
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = "Масса, кг/м", Category = "3. Механические данные")]
        public override string Mass
        {
            get { return _mass; }
            set { _mass = value; }
        }
    }
}
