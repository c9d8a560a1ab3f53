/*
 * Stores catalogue data for cable-tray accessories and links it to specification rows. The
 * accessory type drives the rest: for each listed type the select-type and name getters return
 * fixed values, and only OTHER (or any unlisted type) falls back to the stored fields. The name
 * and series together form the catalogue category path. ScsGcAccessoryUnit reaches its catalogue
 * record through DbRef and, when empty, through a prototype that one static field shares across
 * all instances. The converter rewrites each record with a fixed type as OTHER, first copying the
 * derived name and select type into the stored fields.
 */
using System;
using Galmeria.Data;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.CAE;

namespace Galmeria.SCS.DbObjects
{
	/// <summary>
	/// БД объект: Аксессуар к лоткам (Элементы)
	/// </summary>
	[DataType(Text = "Аксессуары лотков", Category = @"Кабеленесущие системы\Лотки", ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
	[DbConverter(typeof(DbScsGcAccessoryUnitConverter))]
	public class DbScsGcAccessoryUnit : DbAcadDbData, IDbImageProvider
	{
		public DbScsGcAccessoryUnit()
		{

		}

		// The field starts at 1, and both accessors of CountPerBox keep it positive.
		private double _countPerBox = 1;
		private string _dbOtherName = "";
		private string _mass = string.Empty;

		// This is static, so one prototype is shared by every instance. It stays null until
		// SetEmptyObject is called, and ScsGcAccessoryUnit.EmptyDbRef returns it.
		private static IDbObject _dbEmptyRef;

		public override string ToString()
		{
			return DbName;
		}

		public override Type ObjectType()
		{
			return typeof(ScsGcAccessoryUnit);
		}
		public override void SetEmptyObject(IDbObject emptyObject)
		{
			_dbEmptyRef = emptyObject;
		}

		/// <summary>
		/// Эмптирующий объект, хранилище прототипа
		/// </summary>
		public static IDbObject EmptyObjRef
		{
			get { return DbScsGcAccessoryUnit._dbEmptyRef; }
		}

        /// <summary>
        /// Кол-во в упаковке, шт
        /// </summary>
        [DataFieldPrimitive(Text = "Кол-во в упаковке, шт", Category = "1. Общие параметры", DefaultValue = 1.0)]
        [PropertyOrder(107)]        
        public double CountPerBox
        {
            get
            {
                // This guard also covers a field that was set to zero or less without going
                // through the setter.
                if (_countPerBox <= 0)
                    return 1;
                else
                    return _countPerBox;
            }
            set
            {
                // Zero or negative input is stored as 1. For example, setting -5 leaves
                // CountPerBox at 1.
                if (value > 0)
                    _countPerBox = value;
                else
                    _countPerBox = 1;
            }
        }

        /// <summary>
        /// Тип - подбор по размерам лотка
        /// </summary>
        [DataFieldPrimitive(Text = "Подбирать по размерам лотка", Category = "4. Габариты")]
        [PropertyOrder(399)]
        public DbGcMsAcceesorySelectType AccessorySelectType
        {
            get
            {
                // Eight accessory types have a fixed selection rule. For example, PASS_V always
                // yields SEL_DELH_W, whatever was stored.
                switch (AccessoryType)
                {
                    case DbGcMsAcceesoryType.SWIVEL_V:
                        return DbGcMsAcceesorySelectType.SEL_H;
                    case DbGcMsAcceesoryType.SWIVEL_H:
                        return DbGcMsAcceesorySelectType.SEL_H;
                    case DbGcMsAcceesoryType.BRANCH_U:
                        return DbGcMsAcceesorySelectType.SEL_H;
                    case DbGcMsAcceesoryType.PASS_V:
                        return DbGcMsAcceesorySelectType.SEL_DELH_W;
                    case DbGcMsAcceesoryType.PASS_H:
                        return DbGcMsAcceesorySelectType.SEL_DELW_H;
                    case DbGcMsAcceesoryType.PLAIN_JOINT:
                        return DbGcMsAcceesorySelectType.SEL_H;
                    case DbGcMsAcceesoryType.PLAIN_RIGED:
                        return DbGcMsAcceesorySelectType.SEL_W;
					case DbGcMsAcceesoryType.FOOT_ANGLE:
						return DbGcMsAcceesorySelectType.SEL_H;
                    default:
                        // Only OTHER and other unlisted types reach this branch and return the
                        // stored value.
                        return _accessotySelectType;
                }
            }
            // The value is always stored, even for fixed types. It only shows once the type falls
            // through to the default branch, which the converter depends on.
            set { _accessotySelectType = value; }
        }

        private DbGcMsAcceesorySelectType _accessotySelectType;
        // This is an integer view of the derived select type. Reading it for a fixed type returns
        // the mapped value, not the stored field.
        public int AccessorySelectTypeDbEnum
        {
            get { return (int)this.AccessorySelectType; }
            set { this.AccessorySelectType = (DbGcMsAcceesorySelectType)value; }
        }


        /// <summary>
        /// Тип аксессуара
        /// </summary>
        [DataFieldPrimitive(Text = "Тип аксессуара", Category = "2. Технические данные", DefaultValue = DbGcMsAcceesoryType.OTHER, Visible = false)]
        [PropertyOrder(202)]
        public DbGcMsAcceesoryType AccessoryType
        {
            get
            {
                return _accessoryType;
            }
            set
            {
                this.SetCategoryChangedValue(ref _accessoryType, value);
            }
        }
        private DbGcMsAcceesoryType _accessoryType;
        // This is an integer view of AccessoryType. Setting it goes through the AccessoryType
        // setter, so the category-change handling still runs.
        public int AccessoryTypeDbEnum
        {
            get { return (int)this.AccessoryType; }
            set { this.AccessoryType = (DbGcMsAcceesoryType)value; }
        }

        /// <summary>
        /// Тип - наименование для типа OTHER
        /// </summary>
        [DataFieldPrimitive(Text = "Наименование типа аксессуара", Category = "2. Технические данные", TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DynamicPropertyFilter("AccessoryType", "0")]
        [PropertyOrder(203)]
        public string DbOtherName
        {
            get
            {
                // For each fixed type, the getter overwrites the stored name as a side effect, so
                // a later switch to OTHER keeps that name.
                switch (AccessoryType)
                {
                    case DbGcMsAcceesoryType.SWIVEL_V:
                        _dbOtherName = "Шарниры вертикальные";
                        break;
                    case DbGcMsAcceesoryType.SWIVEL_H:
                        _dbOtherName = "Шарниры горизонтальные";
                        break;
                    case DbGcMsAcceesoryType.BRANCH_U:
                        _dbOtherName = "Ответвители универсальные";
                        break;
                    case DbGcMsAcceesoryType.PASS_V:
                        _dbOtherName = "Переходы универсальные вертикальные";
                        break;
                    case DbGcMsAcceesoryType.PASS_H:
                        _dbOtherName = "Переходы универсальные горизонтальные";
                        break;
                    case DbGcMsAcceesoryType.PLAIN_JOINT:
                        _dbOtherName = "Пластины соединительные на борт";
                        break;
                    case DbGcMsAcceesoryType.PLAIN_RIGED:
                        _dbOtherName = "Пластины соединительные на основание";
                        break;
					case DbGcMsAcceesoryType.FOOT_ANGLE:
						_dbOtherName = "Уголки опорные";
						break;
                }

                // For OTHER or an unlisted type, this returns whatever was last set, which starts
                // as an empty string.
                return _dbOtherName;
            }
            set
            {
                this.SetCategoryChangedValue(ref _dbOtherName, value);
            }
        }

        /// <summary>
        /// Масса
        /// </summary>
        [DataFieldPrimitive(Text = "Масса, кг", Category = "3. Механические данные")]
        [PropertyOrder(300)]
        public override string Mass
        {
            get
            {
                return _mass;
            }
            set
            {
                _mass = value;
            }
        }

        /// <summary>
        /// Высота
        /// </summary>
        [DataFieldPrimitive(Text = "Высота борта лотка, мм", Category = "4. Габариты")]
        [DynamicPropertyFilter("AccessorySelectType", "1", "3", "4")]
        [PropertyOrder(400)]
        public double Height { get; set; }
        /// <summary>
        /// Ширина
        /// </summary>
        [DataFieldPrimitive(Text = "Ширина лотка, мм", Category = "4. Габариты")]
        [DynamicPropertyFilter("AccessorySelectType", "2", "3", "5")]
        [PropertyOrder(401)]
        public double Width { get; set; }
        /// <summary>
        /// Разница ширин для переходов
        /// </summary>
        [DataFieldPrimitive(Text = "Перепад ширины лотка, мм", Category = "4. Габариты", DynamicPropertyText = true)]
        [DynamicPropertyFilter("AccessorySelectType", "4", "5")]
        [PropertyOrder(402)]
        public double PassWidth { get; set; }

        /// <summary>
        /// Динамический текст для ширины перехода
        /// </summary>
        public string PassWidthText
        {
            get
            {
                // This picks the caption for PassWidth from the derived select type. SEL_DELH_W
                // describes a height difference, SEL_DELW_H a width difference, and any other
                // value gets a generic caption.
                if (this.AccessorySelectType == DbGcMsAcceesorySelectType.SEL_DELH_W)
                {
                    return "Перепад высоты лотка, мм";
                }
                else if (this.AccessorySelectType == DbGcMsAcceesorySelectType.SEL_DELW_H)
                {
                    return "Перепад ширины лотка, мм";
                }

                return "Перепад, мм";
            }
        }        

        /// <summary>
        /// Создание категорий в справочнике 
        /// </summary>
        public string CategoryName
        {
            get
            {
                /// если нет серии писать только тип!!
                if (String.IsNullOrEmpty(DbSeries))
                {
                    return DbOtherName;
                }
                else
                {
                    return DbOtherName + @"\" + DbSeries;
                }
            }
        }

        public override string Category
        {
            get
            {
                // The catalogue groups entries by the type-and-series path instead of the base
                // category.
                return CategoryName;
            }
        }

        /// <summary>
        /// Значок в справочнике БД 
        /// </summary>
        public Enum Image
        {
            get
            {
                return Galmeria.ObjectLib.WireCommon.Images.Material;
            }
        }
    }

    /// <summary>
    /// Db-объект спецтаблицы аксессуаров
    /// </summary>
    [SpecTable(Category = @"Оборудование системы кабельных каналов\Лотки", Text = "Лотки: Аксессуары лотков")]
    public class ScsGcAccessoryUnit : AcadDbData
    {		
		/// <summary>
		/// Привязка к БД
		/// </summary>
		[SpecField(Text = "Привязка к БД")]
		public DbScsGcAccessoryUnit Db
		{
			// The as-cast gives null when DbRef holds a different kind of record.
			get { return DbRef as DbScsGcAccessoryUnit; }
		}
		protected override IDbObject EmptyDbRef()
		{
			return DbScsGcAccessoryUnit.EmptyObjRef;
		}		
	
		public override string ToString()
		{
			// This produces the catalogue name followed by the count. For example, a name "K1"
			// with SpecCount 4 gives "K1 [4шт.]".
			return string.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
		}
    }

	/// <summary>
    /// Конвертер для аксессуаров
    /// </summary>
    public class DbScsGcAccessoryUnitConverter : IDbConverter
	{
		public void Convert(IDataTypedSource dataTypedSource)
		{
            foreach (IDataObject item in dataTypedSource.DataObjects)
            {
                DbScsGcAccessoryUnit dbObject = item.Object as DbScsGcAccessoryUnit;
                if (null != dbObject)
                {
                    // OTHER records already keep their own values, so they are left unchanged and
                    // not saved.
                    switch (dbObject.AccessoryType)
                    {
                        case DbGcMsAcceesoryType.OTHER:
                            break;
                        default:
                            // Reading a property and assigning it back stores the derived value in
                            // the backing field. This has to happen while the fixed type is still
                            // set, because after the switch to OTHER the getters return the stored
                            // fields.
                            dbObject.DbOtherName = dbObject.DbOtherName;
                            dbObject.AccessorySelectType = dbObject.AccessorySelectType;
                            // Once the name and select type are stored, switching to OTHER keeps
                            // what the record showed before. After that, they can be edited
                            // freely.
                            dbObject.AccessoryType = DbGcMsAcceesoryType.OTHER;
                            // Only records that were changed are written back.
                            item.SaveObject(dbObject);
                            break;
                    }                        
                }
            }
		}

		public int PriorityLevel { get { return 0; } }
	}
}
