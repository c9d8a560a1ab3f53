using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.Wpf.PropertyGrid.Editors;
using System;
using Galmeria.CAE;
using Galmeria.Design;

namespace Galmeria.Electrica
{
	/// <summary>
	/// ПредФильтр для типа данных о марке кабеля.
	/// Он отфильтровывает записи, которые не подходят для текущей задачи пользователя.
	/// </summary>
	public class ElWireMarkPreFilter : Data.IDataTypePreFilter
	{
		#region IDataTypePreFilter Members

		/// <summary>
		/// Фильтрует запись из БД в текущей задаче
		/// </summary>
		/// <param name="dbObj">Запись из БД</param>
		/// <returns>True - Запись принята, False - отфильтрована.</returns>
		public bool DataTypeFilter(object dbObj)
		{
			// Objects that are not wire marks pass through untouched; this filter only rejects
			// wire marks.
			ElWireMark wireMark = dbObj as ElWireMark;
			if (wireMark == null)
				return true; // запись не является искомым типом, пропустить

			// Указанный кабель задаче не подходит.
			var appType = CaeApplication.ApplicationType;
			// For WIRECOMMON and SCSNew optic cables are hidden; for PACCC power and control
			// cables are hidden; any other variant accepts every mark.
			switch (appType)
			{
				case ApplicationTypeEnum.WireSystems:
					if (wireMark.WireCategory == DbWireCategory.OPTIC) // Убрать оптоволоконные кабели
						return false;
					break;
				case ApplicationTypeEnum.PACCC:
					if (wireMark.WireCategory == DbWireCategory.POWER) return false;
					if (wireMark.WireCategory == DbWireCategory.CONTROL) return false;
					break;
				case ApplicationTypeEnum.SCSNew:
					if (wireMark.WireCategory == DbWireCategory.OPTIC) // Убрать оптоволоконные кабели
						return false;
					break;
				default:
					break;
			}
			return true;
		}

		#endregion
	}

	/// <summary>
	/// The summary comment below the attribute sits after it, so it is not attached to the class as
	/// a doc comment.
	/// </summary>
	[Data.DataType(Text = "Марки кабелей и проводов", Name = "ElWireMark", Category = "Кабельно-проводниковая продукция", PreFilter = typeof(ElWireMarkPreFilter))]
	/// <summary>
	/// БД компонент: Марка кабеля.
	/// </summary>
	public class ElWireMark : CategoryUtilsProviderBase, Data.IDbIdProvider, ICategoryProvider, INotifyPropertyChanged, Data.INotSpecExtraEquipment, Data.IDbConstructObject
	{
		#region private members
		string _markName=""; //Имя марки в БД
		string _comment=""; //Описание марки в БД
		string _specComment=""; //Описание в спец. в БД
		string _dbDocument=""; //Нормативный документ в БД
		/// <summary>
		/// Field defaults (0.66, 50, -50, 1) match the DefaultValue given in the DataFieldPrimitive
		/// attributes for voltage and the two temperatures.
		/// </summary>
		double _voltage=0.66; //Напряжение
		double _higherPermTemp = 50; //Макс. допустимая температура
		double _lowerPermTemp =-50; //Мин. допустимая температура
		double _minBendRadius = 1; //Мин. радиус изгиба (R/D)
		// Тип марки для задачи
		DbWireCategory _wireCategory;

		ElWireIsolationMaterial _isolationMaterial; //Материал изоляции
		ElWireConductMaterial _material; //Материал жил
		ElWireShellFireEnum _wireShellFire; //Тип оболочки
		ElWireArmorEnum _wireArmor = ElWireArmorEnum.ARMOR; //Тип защиты

    private int _dbId;
		#endregion

		#region constructurs
		public ElWireMark()
		{
			// The category depends on the running product variant, so it is set again in
			// OnCreateInDb when a new record is created in the database.
			SetDefWireCategory();
		}

		void Data.IDbConstructObject.OnCreateInDb()
		{
			SetDefWireCategory();
		}
		/// <summary>
		/// –азумное назначение типа марки кабел¤, 
		/// согласно задачи.
		/// </summary>
		private  void SetDefWireCategory()
		{
			var appType = CaeApplication.ApplicationType;
			// PACCC and SCS default to PAIR; every other variant defaults to POWER.
			switch (appType)
			{
				case ApplicationTypeEnum.WireSystems:
					WireCategory = DbWireCategory.POWER;
					break;
				case ApplicationTypeEnum.PACCC:
					WireCategory = DbWireCategory.PAIR;
					break;
				case ApplicationTypeEnum.SCS:
					WireCategory = DbWireCategory.PAIR;
					break;
				case ApplicationTypeEnum.SCSNew:
					WireCategory = DbWireCategory.POWER;
					break;
				default:
					WireCategory = DbWireCategory.POWER;
					break;
			}
		}
		#endregion

		#region public Properties


		/// <summary>
		/// ѕуста¤ марка аналог
		/// </summary>
		public static ElWireMark EmptyWireMark
		{
			// Built by the default constructor, so its category is fixed by the variant current
			// when the static field is first initialized.
			get { return _emptyWireMark; }
		}

		string ICategoryProvider.Category
		{
			get { return Category; }
			set { Category = value; }
		}

		/// <summary>
		/// ”становка категорированного свойства. Property set accessor for categorised property.
		/// </summary>
		/// <typeparam name="T">“ип свойства </typeparam>
		/// <param name="valRef">—сылка на приватную переменную свойства</param>
		/// <param name="newValue">Ќовое значение свойства. </param>
		protected void SetCategoryChangedValue<T>(ref T valRef, T newValue)
		{
			CategoryUtils.SetCategoryChangedValue<T>(ref valRef, newValue, this);
		}

		public override string Category
		{
			get { return WireCategoryName; }
			// The setter ignores the value: the category is always derived from WireCategory.
			set {}
		}

		public string WireCategoryName
		{
			get
			{
				switch (WireCategory)
				{
					case DbWireCategory.POWER: return "Силовые";
					case DbWireCategory.CONTROL: return "Контрольные";
					case DbWireCategory.PAIR: return "Пара/Витая пара";
					case DbWireCategory.OPTIC: return "Оптоволоконные";
					default: return string.Empty;
				}
			}
		}

		/// <summary>
		/// ”ниверсальное назначение имение марки под задачу.
		/// </summary>
		[Data.DataFieldPrimitive(Text = "Имя марки", Main = true, Category = "1. Общие параметры", ReadOnly = true)]
		[DynamicPropertyFilterAttribute("WireCategory", DbWireCategory.POWER)]
		[PropertyOrder(99)]
		public string MarkNameMain
		{
			get
			{
				// Only power cables get the voltage appended. Example: MarkName "AB" with Voltage
				// 0.66 gives "AB-0.66"; the comma replace keeps a dot even where the culture's
				// decimal separator is a comma.
				DbWireCategory cat = WireCategory;
				switch (cat)
				{
					case DbWireCategory.POWER:
						{
							string volt = Voltage.ToString();
							volt = volt.Replace(',', '.');
							return MarkName + "-" + volt; 
						}
				// Контрол
				case DbWireCategory.CONTROL:
						return MarkName;
				// Вита¤ пара и p-кабель
				case DbWireCategory.PAIR:
						return MarkName;
				// ќптоволокно
				case DbWireCategory.OPTIC:
						return MarkName;
					default:
						return MarkName;
				}
			}
			// The setter is empty, so the read-only main name is always recomputed from MarkName
			// and Voltage.
			set { }
		}

		/// <summary>
		/// —илова¤ часть имени
		/// </summary>
		[Data.DataFieldPrimitive(Text = "Марка", Name = "markName", Category = "1. Общие параметры")]
		[PropertyOrder(100)]
		public string MarkName
		{
			get { return _markName; }
			set { _markName = value; }
		}

		/// <summary>
		/// Ќоминальное напр¤жение
		/// </summary>
		[PropertyOrder(200)]
		[DynamicPropertyFilter("WireCategory", DbWireCategory.OPTIC, Negate = true)]
		[Data.DataFieldPrimitive(Text = "Номинальное напряжение, кВ", Name = "voltage", Category = "2. Технические данные", DefaultValue = 0.66)]
		public double Voltage
		{
			get { return _voltage; }
			set { _voltage = value; }
		}

		/// <summary>
		/// “ип кабел¤
		/// </summary>
		[PropertyOrder(101)]
	    [Data.DataFieldPrimitive(Text = "Тип кабеля", Category = "1. Общие параметры",
	        DefaultValue = DbWireCategory.POWER,
	        TypeConverter = typeof (ValueListConverter<DbWireCategory>))]
		public DbWireCategory WireCategory
		{
			get { return _wireCategory; }
			// Goes through CategoryUtils rather than plain assignment, so a category change is
			// passed on through that helper.
			set { SetCategoryChangedValue<DbWireCategory>(ref _wireCategory, value);}
		}

		/// <summary>
		/// Integer form of WireCategory for database storage; the setter casts any int without
		/// range checking.
		/// </summary>
		public int WireCategoryDbEnum
		{
			get { return (int) WireCategory; }
			set { WireCategory = (DbWireCategory) value; }
		}

		/// <summary>
		/// Choices offered for the category depend on the variant: WIRECOMMON has no OPTIC, PACCC
		/// offers only PAIR and OPTIC, SCSNew and every other variant offer all four.
		/// </summary>
		public List<DbWireCategory> WireCategoryValues
		{
			get
			{
				var retVal = new List<DbWireCategory>();
				var appType = CaeApplication.ApplicationType;
				switch (appType)
				{
					case ApplicationTypeEnum.WireSystems:
						retVal.Add(DbWireCategory.POWER);
						retVal.Add(DbWireCategory.CONTROL);
						retVal.Add(DbWireCategory.PAIR);
						break;
					case ApplicationTypeEnum.PACCC:
						retVal.Add(DbWireCategory.PAIR);
						retVal.Add(DbWireCategory.OPTIC);
						break;
					case ApplicationTypeEnum.SCSNew:
						retVal.Add(DbWireCategory.POWER);
						retVal.Add(DbWireCategory.CONTROL);
						retVal.Add(DbWireCategory.PAIR);
						retVal.Add(DbWireCategory.OPTIC);
						break;
					default:
						retVal.Add(DbWireCategory.POWER);
						retVal.Add(DbWireCategory.CONTROL);
						retVal.Add(DbWireCategory.PAIR);
						retVal.Add(DbWireCategory.OPTIC);
						break;
				}
				return retVal;
			} 
		}


		/// <summary>
		/// ќписание марки
		/// </summary>
		[PropertyOrder(102)]
		[Data.DataFieldPrimitive(Text = "Описание", Name = "сomment", Category = "1. Общие параметры", EditorType=typeof(MultilineEditor), MaxLength = 4096)]
		public string Сomment
		{
			get { return _comment; }
			set { _comment = value; }
		}

		/// <summary>
		/// ќписание в спецификации
		/// </summary>
		[PropertyOrder(103)]
		[Data.DataFieldPrimitive(Text = "Описание в спец.", Name = "SpecСomment", Category = "1. Общие параметры", MaxLength = 4096)]
		public string SpecСomment
		{
			get { return _specComment; }
			set { _specComment = value; }
		}

		/// <summary>
		/// Ќормативный документ
		/// </summary>
		[Data.DataFieldPrimitive(Text = "Нормативный документ", Name = "DbDocument", Category = "1. Общие параметры")]
		[PropertyOrder(105)]
		public string DbDocument
		{
			get { return _dbDocument; }
			set { _dbDocument = value; }
		}

		/// <summary>
		/// ¬ысша¤ допустима¤ температура окружающей среды
		/// </summary>
		[Data.DataFieldPrimitive(Text = "Высшая допуст. темп. окружающей среды, °С", Description = "Высшая допустимая температура окружающей среды, °С", Name = "higherPermTemp", Category = "2. Технические данные", DefaultValue = 50)]
		[PropertyOrder(203)]
		public double HigherPermTemp
		{
			get { return _higherPermTemp; }
			set { _higherPermTemp = value; }
		}
		/// <summary>
		/// Ќизша¤ допустима¤ температура окружающей среды
		/// </summary>
		[Data.DataFieldPrimitive(Text = "Низшая допуст. темп. окружающей среды, °С", Description = "Низшая допустимая температура окружающей среды, °С", Name = "lowerPermTemp", Category = "2. Технические данные", DefaultValue = -50)]
		[PropertyOrder(202)]
		public double LowerPermTemp
		{
			get { return _lowerPermTemp; }
			set { _lowerPermTemp = value; }
		}

		/// <summary>
		/// ћатериал изол¤ции
		/// </summary>
		[PropertyOrder(300)]
		[Data.DataFieldParent(Text = "Материал изоляции", 
			Name = "isolationMaterialId", 
			Category = "3. Механические данные", 
			Application = new[] { ApplicationTypeEnum.WireSystems, ApplicationTypeEnum.SCSNew })]
		public virtual ElWireIsolationMaterial IsolationMaterial
		{
			get { return _isolationMaterial; }
			set { SetCategoryChangedValue<ElWireIsolationMaterial>(ref _isolationMaterial, value);}
		}

		/// <summary>
		/// Material Isol
		/// </summary>
		public ElWireIsolationMaterial IsolationMaterialSafe
		{
			// Never returns null: falls back to the shared empty material when none is set.
			get
			{
				if (IsolationMaterial != null)
					return IsolationMaterial;
				return ElWireIsolationMaterial.EmptyWireIsolationMaterial;
			}
		}

		/// <summary>
		/// ћатериал жил
		/// </summary>
		[PropertyOrder(301)]
		[Data.DataFieldParent(Text = "Материал жил", 
			Category = "3. Механические данные", 
			Name = "materialId", 
			Application = new[] { ApplicationTypeEnum.WireSystems, ApplicationTypeEnum.SCSNew })]
		public virtual ElWireConductMaterial Material
		{
			get { return _material; }
			set { SetCategoryChangedValue<ElWireConductMaterial>(ref _material, value); }
		}
		/// <summary>
		/// ћатериал жил
		/// </summary>
		public virtual ElWireConductMaterial MaterialSafe
		{
			// Never returns null: falls back to the shared empty conductor material when none is
			// set.
			get
			{
				if (Material != null)
					return Material;
				return ElWireConductMaterial.EmptyWireConductMaterial;
			}
		}

		/// <summary>
		/// “ип оболочки
		/// </summary>
		[PropertyOrder(302)]
		[Data.DataFieldPrimitive(Text = "Тип оболочки", Category = "3. Механические данные", Name = "WireShellFire", DefaultValue = ElWireShellFireEnum.FIRE_SAFE_BUNCH, Application = new[] { ApplicationTypeEnum.WireSystems, ApplicationTypeEnum.SCSNew })]
		public ElWireShellFireEnum WireShellFire
		{
			get { return _wireShellFire; }
			set { _wireShellFire = value; }
		}
		/// <summary>
		/// Ѕаловый тип оболочки
		/// </summary>
		public int WireShellFireDbEnum
		{
			get { return (int)WireShellFire; }
			set { WireShellFire = (ElWireShellFireEnum)value; }
		}

		/// <summary>
		/// Ѕазовый кратность минимального радиуса изгиба
		/// </summary>
		[PropertyOrder(304)]
		[Data.DataFieldPrimitive(Text = "(R/D) Кратность минимального радиуса изгиба к диаметру кабеля, о.е.", Description="Кратность минимального радиуса изгиба к диаметру кабеля (R/D), о.е.", Category = "3. Механические данные", Name = "minBendRadius", Application = new[] { ApplicationTypeEnum.WireSystems, ApplicationTypeEnum.SCSNew })]
		public double MinBendRadius
		{
			get { return _minBendRadius; }
			set { _minBendRadius = value; }
		}
		[PropertyOrder(305)]
		[Data.DataFieldPrimitive(Text = "Защита", Name = "WireArmor", Category = "3. Механические данные", DefaultValue = ElWireArmorEnum.ARMOR, Application = new[] { ApplicationTypeEnum.WireSystems })]
		/// <summary>
		/// Ѕронирование
		/// </summary> 
		public ElWireArmorEnum WireArmor
		{
			get { return _wireArmor; }
			set { _wireArmor = value; }
		}
		/// <summary>
		/// Ѕаловое бронирование
		/// </summary>
		public int WireArmorDbEnum
		{
			get { return (int)WireArmor; }
			set { WireArmor = (ElWireArmorEnum)value; }
		}

		#endregion

		public override string ToString()
		{
			// Shows the variant-dependent main name, so power marks display with their voltage.
			return MarkNameMain;
		}

		#region IDbIdProvider Members

		public int DbId
		{
			get
			{
				return _dbId;
			}
			set
			{
				_dbId = value;
			}
		}

		#endregion

		/// <summary>
		/// Ќастоецие пустой записи
		/// </summary>
		private static ElWireMark _emptyWireMark = new ElWireMark();
	}
}
