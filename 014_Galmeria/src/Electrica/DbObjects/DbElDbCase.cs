/*
 * Defines the database record for junction boxes, with catalog fields declared through DataField
 * attributes in numbered categories: general data, mechanical data and dimensions. ObjectType
 * links the record to the placed ElDbCase class. One static empty-record slot is shared by every
 * instance; SetEmptyObject fills it, and ElDbCase reads it through EmptyObjRef. The two enum
 * fields have int twins that convert by plain casts. Category returns DbSeries, and the record
 * also supplies its image to the property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Media;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.DocCore;
using Galmeria.Utils.NetLib;
using Galmeria.CAE;
using Galmeria.Studio.DataBase;
using Galmeria.Wpf.PropertyGrid.Editors;
using FormsDB = Galmeria.Data.Forms;

namespace Galmeria.Electrica.DbObjects
{
	/// Объект БД - разветвительная коробка
	[DataType(Name = "ElDbCase", Category = "Электроустановочные изделия", Text = "Разветвительные коробки")]
	public class DbElDbCase : DbObject, IPropertyGridImageProvider
	{
		public override Type ObjectType()
		{
			return typeof(ElDbCase);
		}

		/// <summary>
		/// Static: one slot for the whole type, null until set; the last SetEmptyObject call wins.
		/// </summary>
		private static IDbObject _dbEmptyRef = null;

		public override void SetEmptyObject(IDbObject emptyObject)
		{
			// An instance method writing the static field, so any instance can replace the empty
			// record for all of them.
			DbElDbCase._dbEmptyRef = emptyObject;
		}


		public static IDbObject EmptyObjRef
		{
			get { return DbElDbCase._dbEmptyRef; }
		}


		private string _dbName = "";

		[DataFieldPrimitive(Text = "Наименование (Тип)", Name = "Name", Category = "1. Общие параметры", Main = true)]
		[PropertyOrder(100)]
		public override string DbName
		{
			get { return _dbName; }
			set { _dbName = value; }
		}

		private string _dbSeries = "";

		/// Серия
		[DataFieldPrimitive(Text = "Серия", Name = "Series", Category = "1. Общие параметры")]
		[PropertyOrder(101)]
		public string DbSeries
		{
			get { return _dbSeries; }
			// Goes through the base helper rather than plain assignment, since Category returns
			// the series.
			set { SetCategoryChangedValue(ref _dbSeries, value); }
		}

		private string _dbDescription = "";

		/// Описание
		[DataFieldPrimitive(Text = "Описание", Name = "Description", Category = "1. Общие параметры", MaxLength = 4096, EditorType = typeof(MultilineEditor))]
		[PropertyOrder(102)]
		public string DbDescription
		{
			get { return _dbDescription; }
			set { _dbDescription = value; }
		}

		private string _dbSpecDescription = "";

		/// Сокращенное наименование
		[DataFieldPrimitive(Text = "Описание в спецификации", Name = "SpecDescription", Category = "1. Общие параметры")]
		[PropertyOrder(103)]
		public string DbSpecDescription
		{
			get { return _dbSpecDescription; }
			set { _dbSpecDescription = value; }
		}

		[SpecField(Text = "DbSpecDescription/DbName [Empty]")]
		public string DbSpecDescriptionOrDbName
		{
			get
			{
				// Falls back to DbName when the spec description is null or empty, e.g. "" with
				// DbName "КР-1" gives "КР-1".
				if (!String.IsNullOrEmpty(DbSpecDescription))
					return DbSpecDescription;
				return DbName;
			}
		}

		private string _dbDocument = "";

		/// Нормативный документ
		[DataFieldPrimitive(Text = "Нормативный документ", Name = "DbDocument", Category = "1. Общие параметры")]
		[PropertyOrder(104)]
		public string DbDocument
		{
			get { return _dbDocument; }
			set { _dbDocument = value; }
		}

		/// <summary>
		/// Unlike the other text fields, manufacturer and code start as null, not "".
		/// </summary>
		private string _manufacturer;

		/// Производитель
		[DataFieldPrimitive(Text = "Производитель", Name = "Manufacturer", Category = "1. Общие параметры")]
		[PropertyOrder(106)]
		public string Manufacturer
		{
			get { return _manufacturer; }
			set { _manufacturer = value;}
		}

		private string _dbCode;

		/// Код оборудования
		[DataFieldPrimitive(Text = "Код оборудования, изделия, материала", Name = "Code", Category = "1. Общие параметры")]
		[PropertyOrder(105)]
		public string DbCode
		{
			get { return _dbCode; }
			set { _dbCode = value; }
		}


		[DataOldImageFieldName("DbImage")]
		[DataFieldParent(Text = "Изображение", Category = "1. Общие параметры", MainImage = true)]
		[PropertyOrder(120)]
		public virtual DbImages DbImageRef { get; set; }

		private InstWallEnum _dbInstType;

		/// Способ установки
		[DataFieldPrimitive(Text = "Способ установки", DefaultValue = InstWallEnum.INST_HIDE, Category = "2. Механические данные")]
		[PropertyOrder(200)]
		public InstWallEnum DbInstType
		{
			get { return _dbInstType; }
			set { _dbInstType = value; }
		}

		public int DbInstTypeDbEnum
		{
			get
			{
				// Int view of DbInstType; the setter casts without a range check, so any int is
				// accepted.
				return (int)DbInstType;
			}
			set
			{
				DbInstType = (InstWallEnum)value;
			}
		}

		private SafeDegree _safeDegree;

		[DataFieldParent(Text = "Степень защиты", Category = "2. Механические данные")]
		[PropertyOrder(201)]
		public virtual SafeDegree DbSafeDegree
		{
			get { return _safeDegree; }
			set { _safeDegree = value; }
		}

		private EnvExplSafeBoolEnum _isExplSafe;

		[DataFieldPrimitive(Text = "Наличие взрывозащиты", Category = "2. Механические данные", DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
		[PropertyOrder(202)]
		public EnvExplSafeBoolEnum IsExplSafe
		{
			get { return _isExplSafe; }
			set { _isExplSafe = value; }
		}

		public int IsExplSafeDbEnum
		{
			get
			{
				// Same unchecked int mirror as DbInstTypeDbEnum, here for IsExplSafe.
				return (int)IsExplSafe;
			}
			set
			{
				IsExplSafe = (EnvExplSafeBoolEnum)value;
			}
		}

		private ExplodeSafeLevel _explodeLevel;

		/// <summary>
		/// Whether this field is shown depends on IsExplSafe, through the filter attribute.
		/// </summary>
		[DynamicPropertyFilter("IsExplSafe", "1")]
		[DataFieldParent(Text = "Маркировка по взрывозащите", Category = "2. Механические данные")]
		[PropertyOrder(203)]
		public virtual ExplodeSafeLevel ExplodeLevel
		{
			get { return _explodeLevel; }
			set { _explodeLevel = value; }
		}

		private ClimateTable _climate;

		[DataFieldParent(Text = "Климатическое исполнение", Category = "2. Механические данные")]
		[PropertyOrder(204)]
		public virtual ClimateTable DbClimate
		{
			get { return _climate; }
			set { _climate = value; }
		}

		private string _mass;

		/// <summary>
		/// Mass is kept as free text, not as a number.
		/// </summary>
		[DataFieldPrimitive(Text = "Масса, кг", Name = "Mass", Category = "2. Механические данные")]
		[PropertyOrder(205)]
		public string Mass
		{
			get { return _mass; }
			set { _mass = value; }
		}

		private Double _height;

		/// <summary>
		/// Dimensions are stored as given, in millimetres per the labels, with no validation.
		/// </summary>
		[DataFieldPrimitive(Text = "Высота, мм", Category = "3. Габариты")]
		[PropertyOrder(300)]
		public double DbHeight
		{
			get
			{
				return _height;
			}
			set
			{
				_height = value;
			}
		}

		private Double _width;

		[DataFieldPrimitive(Text = "Ширина, мм", Category = "3. Габариты")]
		[PropertyOrder(301)]
		public double DbWidth
		{
			get { return _width; }
			set
			{
				_width = value;
			}
		}

		private Double _depth;

		[DataFieldPrimitive(Text = "Глубина, мм", Category = "3. Габариты")]
		[PropertyOrder(302)]
		public double DbDepth
		{
			get { return _depth; }
			set
			{
				_depth = value;
			}
		}

		ImageSource IPropertyGridImageProvider.PropertyGridImage
		{
			get
			{
				// Null when no image record is attached.
				return	(DbImageRef != null) ? DbImageRef.Image : null;
			}
		}

		string IPropertyGridImageProvider.PropertyGridImagePath
		{
			// With no path, the grid's image comes only from PropertyGridImage.
			get { return null; }
		}

		public event EventHandler PropertyGridImageChanged;


		private void InvokePropertyGridImageChanged()
		{
			// The null check keeps the raise from throwing when nothing is subscribed.
			if (PropertyGridImageChanged != null)
				PropertyGridImageChanged(this, EventArgs.Empty);
		}

		public override string Category
		{
			get
			{
				// Records are grouped by their series.
				return DbSeries;
			}
		}
	}
}
