/*
 * Holds a stored accessory record for cable trays, either a cover or a partition. It is hidden
 * from the type list and tied by its DbConverter attribute to DbGcCoverAndPartitionConverter.
 * CanalSupplement and CoverType together decide which dimension fields DynamicPropertyFilter
 * shows, whether quantities are in metres or pieces, and which configurator folder Category
 * returns. They also decide which of three record types ConvertToNewUnit produces. Lengths and
 * packaging count read as 1 when not positive.
 */
using System;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;

namespace Galmeria.SCS.DbObjects
{
    /// <summary>
	/// Лоток (крышки, перегородки). Единица хранения.
	/// </summary>
	[DataType(
		Name          = "ScsGutterSupplement",
		Text          = "Лотки (крышки, перегородки)",
		Category      = @"Кабеленесущие системы\Лотки",
		Visible       = false)]  
    [DbConverter(typeof(DbGcCoverAndPartitionConverter))]
    public class DbScsGutterSupplement : DbAcadDbData, INotSpecExtraEquipment
    {
        /// <summary>
        /// Lengths and packaging count start at 1, the value their getters fall back to when the
        /// stored number is not positive.
        /// </summary>
        private double _countPerBox = 1;
        private double _coverLength = 1;
        private double _partitionLength = 1;

        /// <summary>
        /// Static, so the empty reference from SetEmptyObject is shared by every supplement record.
        /// </summary>
        private static IDbObject _dbEmptyRef = null;

        private ScsCanalSupplementEnum _canalSupplement;
        private ScsGcCoverType _coverType; // тип крышки

        #region Fields

        #region 1. Общие параметры

        /// <summary>
        /// Links the record to ScsGutterSupplement as its object type.
        /// </summary>
        public override Type ObjectType() => typeof(ScsGutterSupplement);

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef => _dbEmptyRef;

        /// <summary>
        /// Shows the record by its DbName.
        /// </summary>
        public override string ToString()
        {
            return DbName;
        }

        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = "Кол-во в упаковке, м", Category = "1. Общие параметры", DefaultValue = 1.0, DynamicPropertyText = true)]
        public double CountPerBox
        {
            // Unlike the length fields, this setter also normalises: setting 0 or a negative
            // stores 1.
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
        /// Follows IsStrightSegment: metres for partitions and straight covers, pieces for all
        /// other cover shapes.
        /// </summary>
        public string CountPerBoxText
        {
            get
            {
                if (IsStrightSegment)
                    return "Кол-во в упаковке, м";
                else
                    return "Кол-во в упаковке, шт";
            }
        }
        #endregion

        #region 2. Технические данные

        /// <summary>
        /// тип элемента - перегородка, крышка
        /// </summary>
        [DataFieldPrimitive(Text = "Тип элемента", Category = "2. Технические данные", DefaultValue = ScsCanalSupplementEnum.COVER)]
        [PropertyOrder(201)]
        public ScsCanalSupplementEnum CanalSupplement
        {
            get { return _canalSupplement; }
            // Category is derived from this value and CoverType, so both setters go through
            // SetCategoryChangedValue.
            set { SetCategoryChangedValue(ref _canalSupplement, value); }
        }

        /// <summary>
        /// Integer views of the two enums for storage; values are cast back as is, and for covers
        /// an unlisted CoverType later makes Category throw ArgumentOutOfRangeException.
        /// </summary>
        public int CanalSupplementDbEnum
        {
            get => (int)CanalSupplement;
            set
            {
                CanalSupplement = (ScsCanalSupplementEnum)value;
            }
        }
        /// <summary>
        ///  прямая крышка или угол (45/90/...)
        /// </summary>
        [DataFieldPrimitive(Text = "Тип крышки", Category = "2. Технические данные", DefaultValue = ScsGcCoverType.STRIGHT)]
        [PropertyOrder(202)]
        [DynamicPropertyFilter("CanalSupplement", "0")]
        public ScsGcCoverType CoverType
        {
            get { return _coverType; }
            set { SetCategoryChangedValue(ref _coverType, value); }
        }

        public int CoverTypeDbEnum
        {
            get => (int)CoverType;
            set
            {
                CoverType = (ScsGcCoverType)value;
            }
        }
        

        #endregion 2. Технические данные


        private string _mass = "";
        #region 3. Механические данные

        /// <summary>
        /// масса
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = "Масса, кг/м", Category = "3. Механические данные")]
        [DynamicPropertyFilter("IsStrightSegment", "True")]
        public override string Mass
        {
            get { return _mass; }
            set
            {
                _mass = value;
            }
        }

        /// <summary>
        /// True for every partition and for any record whose CoverType is STRIGHT, e.g. a cover of
        /// type BEND gives false. Mass, given per metre, is filtered on this value.
        /// </summary>
        [DataFieldPrimitive(Text = "IsStrightSegment", Category = "3. Механические данные", ReadOnly = true, Visible = false)]
        public bool IsStrightSegment
        {
            get
            {
                if(CanalSupplement == ScsCanalSupplementEnum.PARTITION)
                    return true;
                if (CoverType == ScsGcCoverType.STRIGHT)
                    return true;

                return false;
            }
        }

        #endregion

        #region 4. Габариты

        /// <summary>
        /// высота перегородки
        /// </summary>
        [DynamicPropertyFilter("CanalSupplement", "1")]
        [DataFieldPrimitive(Text = "Высота перегородки, мм", Category = "4. Габариты")]
        [PropertyOrder(401)]
        public double PartitionHeight { get; set; }

        /// <summary>
        /// ширина крышки
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = "Ширина крышки, мм", Category = "4. Габариты")]
        [DynamicPropertyFilter("CoverType", new[] { "0", "1", "2", "3" })]
        [DynamicPropertyFilter("CanalSupplement", "0")]
        public double CoverWidth { set; get; }

        /// <summary>
        /// Длина крышки
        /// </summary>
        [DataFieldPrimitive(Text = "Длина крышки, м", Category = "4. Габариты")]
        [PropertyOrder(402)]
        [DynamicPropertyFilter("CoverType", "0")]
        [DynamicPropertyFilter("CanalSupplement", "0")]
        public double CoverLength
        {
            // The getter falls back to 1 for a non-positive length, but the setter stores the raw
            // value, so setting 0 reads back as 1 m while 0 stays stored.
            get => _coverLength <= 0 ? 1 : _coverLength;

            set { _coverLength = value; }
        }

        /// <summary>
        /// длина перегородки
        /// </summary>
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = "Длина перегородки, м", Category = "4. Габариты", DefaultValue = 1.0)]
        [DynamicPropertyFilter("CanalSupplement", "1")]
        public double PartitionLength
        {
            // Same read-side fallback as CoverLength.
            get => _partitionLength <= 0 ? 1 : _partitionLength;

            set { _partitionLength = value; }
        }

        /// <summary>
        /// ширина основной ветки
        /// </summary>
        [DynamicPropertyFilter("CoverType", new[] { "4", "5", "6" })]
        [PropertyOrder(403)]
        [DataFieldPrimitive(Text = "Ширина основной ветки, мм", Category = "4. Габариты")]
        [DynamicPropertyFilter("CanalSupplement", "0")]
        public double CoverWidth1 { set; get; }

        /// <summary>
        /// ширина второй ветки
        /// </summary>
        [PropertyOrder(404)]
        [DataFieldPrimitive(Text = "Ширина отходящей ветки, мм", Category = "4. Габариты")]
        [DynamicPropertyFilter("CoverType", new[] { "4", "5", "6" })]
        [DynamicPropertyFilter("CanalSupplement", "0")]
        public double CoverWidth2 { set; get; }


        /// <summary>
        /// единица измерения
        /// </summary>
        [SpecField(Text = "Единица измерения")]
        public string MeasureUnit
        {
            // Metres for straight covers and for partitions, pieces for all other covers.
            get
            {
                if (this.CanalSupplement == ScsCanalSupplementEnum.COVER && CoverType == ScsGcCoverType.STRIGHT) //прямая крышка
                    return "м";
                if(CanalSupplement == ScsCanalSupplementEnum.PARTITION)
                    return "м";

                return "шт";
            }
        }

        #endregion

        /// <summary>
        /// категория в конфигураторе
        /// </summary>
        public override string Category
        {
            get
            {
                // Prefixes base.Category with a folder for the supplement kind and, for covers, a
                // subfolder per CoverType. For example, a BEND cover returns the covers folder,
                // then the horizontal-bend folder, then base.Category. Partitions get only the
                // partitions folder. An unlisted CoverType on a cover throws
                // ArgumentOutOfRangeException, and any other supplement kind returns base.Category
                // unchanged.
                switch (CanalSupplement)
                {
                    case ScsCanalSupplementEnum.COVER:
                        {
                            string cat = @"Крышки\";
                            switch (CoverType)
                            {
                                case ScsGcCoverType.STRIGHT: return cat + @"Прямые секции\" + base.Category;
                                case ScsGcCoverType.BEND: return cat + @"Углы горизонтальные\" + base.Category;
                                case ScsGcCoverType.VERTICAL_BEND_INNER: return cat + @"Углы вертикальные внутренние\" + base.Category;
                                case ScsGcCoverType.VERTICAL_BEND_OUTER: return cat + @"Углы вертикальные внешние\" + base.Category;
                                case ScsGcCoverType.TRIPLE: return cat + @"Ответвители Т-образные\" + base.Category;
                                case ScsGcCoverType.CROSS: return cat + @"Ответвители Х-образные\" + base.Category;
                                case ScsGcCoverType.HORIZONTAL_PASSAGE: return cat + @"Переходы горизонтальные\" + base.Category;
                                default: throw new ArgumentOutOfRangeException();
                            }
                        }
                    case ScsCanalSupplementEnum.PARTITION:
                        return @"Перегородки\" + base.Category;
                    default: return base.Category;
                }
            }
        }

        #endregion

        /// <summary>
        /// сформируем и вернём класс конвертации к новым классам
        /// </summary>
        internal object ConvertToNewUnit()
        {
            // перегородка
            if (CanalSupplement == ScsCanalSupplementEnum.PARTITION)
            {
                // Partitions become DbScsGutterPartition. SetDbDataFrom copies the shared record
                // data first, then the partition values are set. CountPerBox and PartitionLength
                // pass through their getters, so non-positive stored values arrive as 1.
                var item = new DbScsGutterPartition();

                item.SetDbDataFrom(this);

                item.CountPerBox = CountPerBox;
                item.PartitionHeight = PartitionHeight;
                item.PartitionLength = PartitionLength;
                item.Mass = Mass;

                return item;
            }
            
            // крышка
            if (CanalSupplement == ScsCanalSupplementEnum.COVER)
            {
                // прямая крышка
                if (CoverType == ScsGcCoverType.STRIGHT)
                {
                    // A straight cover becomes DbScsGutterCover with its width, length and
                    // packaging count.
                    var item = new DbScsGutterCover();

                    item.SetDbDataFrom(this);

                    item.CountPerBox = CountPerBox;
                    item.CoverWidth = CoverWidth;
                    item.CoverLength = CoverLength;
                    item.Mass = Mass;

                    return item;
                }
                    {
                        // Every other cover type reaches this block and becomes DbScsGcCoverUnit,
                        // which keeps CoverType along with the main width and both branch widths.
                        var item = new DbScsGcCoverUnit();

                        item.SetDbDataFrom(this);

                        item.CountPerBox = CountPerBox;
                        item.CoverType = CoverType;
                        item.CoverWidth = CoverWidth;
                        item.CoverWidth1 = CoverWidth1;
                        item.CoverWidth2 = CoverWidth2;
                        item.Mass = Mass;

                        return item;
                    }
            }

            // Null for a supplement kind that is neither partition nor cover; the converter then
            // creates nothing for that record.
            return null;
        }
    }
}
