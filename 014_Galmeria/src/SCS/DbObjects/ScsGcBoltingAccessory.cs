/*
 * Stores catalogue data for tray-mounting accessories and links it to specification rows. Unlike
 * the tray accessory class, it has no fixed types: the type name is free text edited directly, and
 * it serves as a prefix to the base category path. ScsGcBoltingAccessoryUnits reaches its
 * catalogue record through DbRef and, when empty, through a prototype held in one static field
 * shared by all instances.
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
	/// БД объект: Аксессуар крепления (Элементы)
	/// </summary>
	[DataType(Text = "Аксессуары крепления", Category = @"Кабеленесущие системы\Крепления лотков", ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
    public class DbScsGcBoltingAccessoryUnits : DbAcadDbData, IDbImageProvider
	{
        public DbScsGcBoltingAccessoryUnits()
		{

		}

		private double _countPerBox = 1;
		private string _dbOtherName = "";
		private string _mass = string.Empty;

		// This is static, so it holds one prototype for the whole class. It stays null until
		// SetEmptyObject runs, and ScsGcBoltingAccessoryUnits.EmptyDbRef returns it.
		private static IDbObject _dbEmptyRef;

		public override Type ObjectType()
		{
			return typeof(ScsGcBoltingAccessoryUnits);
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
			get { return DbScsGcBoltingAccessoryUnits._dbEmptyRef; }
		}

        /// <summary>
        /// Кол-во в упаковке, шт
        /// </summary>
        [DataFieldPrimitive(Text = "Кол-во в упаковке, м", Category = "1. Общие параметры", DefaultValue = 1.0)]
        [PropertyOrder(107)]        
        public double CountPerBox
        {
            get
            {
                // Both accessors keep the pack count positive. A stored value of zero or less
                // reads as 1.
                if (_countPerBox <= 0)
                    return 1;
                else
                    return _countPerBox;
            }
            set
            {
                // Non-positive input is stored as 1. For example, setting 0 leaves CountPerBox at
                // 1.
                if (value > 0)
                    _countPerBox = value;
                else
                    _countPerBox = 1;
            }
        }

        /// <summary>
        /// Тип - наименование
        /// </summary>
        [DataFieldPrimitive(Text = "Тип аксессуара", Category = "2. Технические данные")]
        [PropertyOrder(203)]        
        public string DbOtherName
        {
            get
            {
                // The stored text is returned as is, starting as an empty string.
                return _dbOtherName;
            }
            set
            {
                // Going through SetCategoryChangedValue, like the other category-forming setters,
                // matters here because this name becomes part of Category.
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
        /// Создание категорий в справочнике
        /// </summary>
        public override string Category
        {
            get
            {
                /// если нет типа писать только серию!!
                if (String.IsNullOrEmpty(DbOtherName))
                {
                    return base.Category;
                }
                else
                {
                    // The type name becomes the top level. For example, the name "Болты" with base
                    // category "S" gives "Болты\S".
                    return DbOtherName + @"\" + base.Category;
                }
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
    [SpecTable(Category = @"Оборудование системы кабельных каналов\Лотки", Text = "Лотки: Аксессуары крепления")]
    public class ScsGcBoltingAccessoryUnits : AcadDbData
    {
		/// <summary>
        /// Версия записи
        /// </summary>
        public const int version = 2;

		/// <summary>
		/// Привязка к БД
		/// </summary>
		[SpecField(Text = "Привязка к БД")]
		public DbScsGcBoltingAccessoryUnits Db
		{
			// The as-cast gives null when DbRef is not a mounting-accessory record.
			get { return DbRef as DbScsGcBoltingAccessoryUnits; }
		}
		protected override IDbObject EmptyDbRef()
		{
			return DbScsGcBoltingAccessoryUnits.EmptyObjRef;
		}

        public override string ToString()
        {
            // This produces the catalogue name and count. For example, the name "M6" with
            // SpecCount 10 gives "M6 [10шт.]".
            return string.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
        }
    }
}
