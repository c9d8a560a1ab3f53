/*
 * Describes a database record for a cable-tray fastening element (posts, studs, consoles, profiles
 * and similar), chosen by the СanalBoltingType value. That type decides which editor fields the
 * DynamicPropertyFilter attributes show. It also decides whether the height field applies
 * (IsHeight) and what catalogue path Category returns. Each enum property has an int twin for
 * storage. Numeric setters clamp or ignore out-of-range input instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.CAE;
using Galmeria.Studio;

namespace Galmeria.SCS.DbObjects
{
    [DbConverter(typeof(DbGcBoltingAccessoryConverter))]
    [DataType(Name = "ScsGutterBolting", Text = "Элементы крепления", Category = @"Кабеленесущие системы\Крепления лотков")]
    public class DbScsGutterBolting : DbAcadDbData
    {
        public override Type ObjectType() { return typeof(ScsGutterBolting); }
        /// <summary>
        /// The empty placeholder is stored in a static field, so one value is shared by every
        /// instance and returned by EmptyObjRef.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject) { _dbEmptyRef = emptyObject; }
        public static IDbObject EmptyObjRef { get { return _dbEmptyRef; } }
        static IDbObject _dbEmptyRef;

        /// <summary>
        /// Kept positive on both sides: the setter replaces zero or negative input with 1.0, and
        /// the getter also reports 1.0 for any nonpositive stored value, so callers always read a
        /// positive pack count.
        /// </summary>
        double _countPerBox = 1;
        [DataFieldPrimitive(Text = "Кол-во в упаковке, м", Category = "1. Общие параметры", DefaultValue = 1.0)]
        [PropertyOrder(107)]
        public double CountPerBox
        {
            get
            {
                if (_countPerBox <= 0)
                    return 1.0;
                return _countPerBox;
            }
            set
            {
                if (value > 0)
                    _countPerBox = value;
                else
                    _countPerBox = 1.0;
            }
        }

        //Вид
        ScsGutterBoltingTypeEnum _canalBoltingType;
        [DataFieldPrimitive(Text = "Тип элемента", Category = "2. Технические данные", DefaultValue=ScsGutterBoltingTypeEnum.POST)]
        [PropertyOrder(202)]
        public ScsGutterBoltingTypeEnum СanalBoltingType
        {
            get { return _canalBoltingType; }
            // Assignment goes through SetCategoryChangedValue rather than a plain field write; the
            // Category path below is built from this value.
            set { SetCategoryChangedValue(ref _canalBoltingType, value); }
        }
        /// <summary>
        /// Int view of the enum for storage. The cast does not check the range, so an unknown
        /// number becomes an undefined enum value rather than an error; the same holds for the
        /// other DbEnum properties.
        /// </summary>
        public int СanalBoltingTypeDbEnum 
        {
            get { return (int)СanalBoltingType; }
            set { СanalBoltingType = (ScsGutterBoltingTypeEnum) value; }
        }

        string _dbOtherName = "";
        [DataFieldPrimitive(Text = "Тип аксессуара:", Category = "2. Технические данные")]
        [PropertyOrder(203)]
        [DynamicPropertyFilter("СanalBoltingType", "6")]
        public string DbOtherName
        {
            get { return _dbOtherName; }
            // Also routed through SetCategoryChangedValue, because for the OTHER type this text
            // becomes a folder in the Category path.
            set { SetCategoryChangedValue(ref _dbOtherName, value); }
        }

        [DynamicPropertyFilter("СanalBoltingType", new string[] { "0" })]
        [DataFieldPrimitive(Text = "Крепление", Category = "2. Технические данные")]
        [PropertyOrder(204)]
        public ScsGcStandMountType MountType
        {
            get;
            set;
        }
        public int MountTypeDbEnum
        {
            get { return (int)MountType; }
            set { MountType = (ScsGcStandMountType)value; }
        }

        [DataFieldPrimitive(Text = "Вид стойки", Category = "2. Технические данные")]
        [DynamicPropertyFilter("СanalBoltingType", "0")]
        [PropertyOrder(205)]
        public ScsGcStandType StandType
        {
            get;
            set;
        }
        public int StandTypeDbEnum 
        {
            get { return (int)StandType; }
            set { StandType = (ScsGcStandType) value; }
        }

        [DynamicPropertyFilter("СanalBoltingType", "5")]
        [DataFieldPrimitive(Text = "Тип консоли", Category = "2. Технические данные") ]
        [PropertyOrder(208)]
        public ScsGcConsoleMountType ConsoleMountType 
        { 
            get; 
            set; 
        }
        public int ConsoleMountTypeDbEnum
        {
            get { return (int)ConsoleMountType; }
            set { ConsoleMountType = (ScsGcConsoleMountType)value; }
        }

        //Механические данные
        double _maxLoading = 0;
        [DynamicPropertyFilter("СanalBoltingType", new string[] { "0", "5", "2", "9" })]
        [DataFieldPrimitive(Text = "Максимальная нагрузка Fmax, кH", Category = "3. Механические данные", Description="Максимальная равномерно распределенная нагрузка на всю ширину элемента, кН", Name = "MaxLoadingDouble")]
        [PropertyOrder(298)]
        public double MaxLoading
        {
            get { return _maxLoading; }
            // Negative loads are ignored and the previous value stays; zero is accepted.
            set
            {
                if (value >= 0)
                    _maxLoading = value;
            }
        }

        double _maxMomentum = 0;
        [DynamicPropertyFilter("СanalBoltingType", new string[] { "0" })]
        [DataFieldPrimitive(Text = "Максимальный момент Mmax, H*м", Category = "3. Механические данные", Name = "MaxMomentumDouble")]
        [PropertyOrder(299)]
        public double MaxMomentum
        {
            get { return _maxMomentum; }
            // Same rule as MaxLoading: negative input leaves the stored moment unchanged.
            set
            {
                if (value >= 0)
                    _maxMomentum = value;
            }
        }

        [DataFieldPrimitive(Text = "Масса, кг", Category = "3. Механические данные")]
        [PropertyOrder(300)]
        public override string Mass
        {
            get { return _mass; }
            set { _mass = value; }
        }

        string _mass = string.Empty;
        //Габариты
        [DataFieldPrimitive(Text = "Высота, мм", Category = "4. Габариты")]
        [PropertyOrder(400)]
        [DynamicPropertyFilter("IsHeight", new string[] { "True", "Да" })]
        public double Heigth { get; set; }
        // для правильного отображения панели в dynamic partner properties
        [DataFieldPrimitive(Text = "IsHeight", Category = "4. Габариты", Visible=false, ReadOnly=true)]
        public bool IsHeight 
        {
            // Height applies to posts, studs and supports, and to consoles only when mounted as
            // CELL or L_WALL. Every other element type and console mount gives false. The Heigth
            // field's filter reads this flag.
            get
            {
                switch (СanalBoltingType)
                {
                    case ScsGutterBoltingTypeEnum.POST:
                        return true;
                    case ScsGutterBoltingTypeEnum.STUD:
                        return true;
                    case ScsGutterBoltingTypeEnum.SUPPORT:
                        return true;
                    case ScsGutterBoltingTypeEnum.CONSOLE:
                        switch(ConsoleMountType)
                        {
                            case ScsGcConsoleMountType.CELL:
                                return true;
                            case ScsGcConsoleMountType.L_WALL:
                                return true;
                        }
                        return false;
                    default:
                        return false;
                }
            }
            
            // The setter discards any value, so the flag always reflects the current type and
            // console mount, even when stored data writes to it.
            set{}
        }

        [DataFieldPrimitive(Text = "Полезная ширина, мм", Category = "4. Габариты")]
        [PropertyOrder(400)]
        [DynamicPropertyFilter("СanalBoltingType", new string[] { "5", "2", "9" })]
        public double Length { get; set; }

        // для профилей длина
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = "Длина, мм", Category = "4. Габариты")]
        [DynamicPropertyFilter("СanalBoltingType", new string[] { "10" })]
        public double ProfileLength { get; set; }

        public override string Category 
        {
            get 
            {
                // Builds a backslash-separated catalogue path: a folder for the element type, then
                // the series. For example, a STUD with DbSeries "S1" yields "Шпильки\S1". An OTHER
                // with DbOtherName "Clip" yields "Аксессуары\Clip\S1". A type not in the switch
                // yields just "\S1".
                string result = "";
				switch (СanalBoltingType)
				{
					case ScsGutterBoltingTypeEnum.POST:
						result = result + "Стойки";
						break;
					case ScsGutterBoltingTypeEnum.STUD:
						result = result + "Шпильки";
						break;
					case ScsGutterBoltingTypeEnum.CROSSBAR:
						result = result + "Перекладины";
						break;
					case ScsGutterBoltingTypeEnum.CONNECTOR:
						result = result + "Аксессуары\\Соединители";
						break;
					case ScsGutterBoltingTypeEnum.SUPPORT:
						result = result + "Суппорты";
						break;
					case ScsGutterBoltingTypeEnum.CONSOLE:
						result = result + "Консоли";
						break;
					case ScsGutterBoltingTypeEnum.CRONSH:
						result = result + "Аксессуары\\Кронштейны";
						break;
					case ScsGutterBoltingTypeEnum.HUNGER:
						result = result + "Аксессуары\\Подвес";
						break;
					case ScsGutterBoltingTypeEnum.CRAMP:
						result = result + "Скоба";
						break;
					case ScsGutterBoltingTypeEnum.OTHER:
						result = result + @"Аксессуары\" + DbOtherName;
						break;
                    case ScsGutterBoltingTypeEnum.PROFILE:
                        result = result + "Профили";
                        break;
					default:
						break;
				}
                result = result + @"\" + DbSeries;
                return result;
            }
        }

        public override string ToString()
        {
            // Lists and pickers show the record by its database name.
            return DbName;
        }


    }
}
