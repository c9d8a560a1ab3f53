/*
 * Defines database records for cable canals that are edited in the property grid. DbScsCanal holds
 * the common text fields, the image reference and the segment length. Attributes on each field
 * give the stored name, caption, category and display order. Category is driven by the series,
 * which is why the series setter goes through SetCategoryChangedValue. DbScsTubeCanal adds mass
 * and diameters, maps the record to the ScsTubeCanal project type, and keeps its own static empty
 * reference apart from the base class's.
 */
using System;
using System.ComponentModel;
using Galmeria.SCS;
using Galmeria.Data;
using Galmeria.Wpf.PropertyGrid.Editors;
using System.Windows.Media;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.CAE;

namespace Galmeria.SCS.DbObjects
{
	public class DbScsCanal : DbObject, Galmeria.Studio.Forms.IPropertyGridImageProvider
	{
		private string _Name = "";

		private string _dbSeries = "";

		private string _Description = "";

		private string _dbSpecDescription = "";

		private string _dbDocument = "";

		private string _Code = "";

		private string _Manufacturer = "";

		/// <summary>
		/// Static, so one empty reference is shared by every DbScsCanal. SetEmptyObject is an
		/// instance method, but calling it on any instance changes this shared value.
		/// </summary>
		private static Galmeria.Data.IDbObject _dbEmptyRef;

		/// <summary>
		/// Устанавливает пустое значение для объекта БД
		/// </summary>
		/// <param name="emptyObject">Пустая ссылка на объект БД</param>
		public override void SetEmptyObject(IDbObject emptyObject)
		{
			_dbEmptyRef = emptyObject;
		}

		/// <summary>
		/// Получить пустую ссылку на объект БД
		/// </summary>
		public static IDbObject EmptyObjRef
		{
			get
			{
				return _dbEmptyRef;
			}
		}

		[DataFieldPrimitiveAttribute(Name = "Name", Text = "Наименование (Тип)", Main = true, Category = "1. Общие параметры")]
		[PropertyOrderAttribute(100)]
		public override string DbName
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		[PropertyOrderAttribute(101)]
		[DataFieldPrimitiveAttribute(Text = "Серия", Name = "Series", Category = "1. Общие параметры")]
		public string DbSeries
		{
			get
			{
				return _dbSeries;
			}
			set
			{
				// Unlike the other setters, this one goes through SetCategoryChangedValue, because
				// Category returns DbSeries.
				SetCategoryChangedValue(ref _dbSeries, value);
			}
		}

		[DataFieldPrimitiveAttribute(Text = "Описание", Name = "Description",
			EditorType = typeof(MultilineEditor), MaxLength = 4096, Category = "1. Общие параметры")]
		[PropertyOrderAttribute(102)]
		public string DbDescription
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}

		[PropertyOrderAttribute(103)]
		[DataFieldPrimitiveAttribute(Text = "Описание в спецификации", Name = "SpecDescription", Category = "1. Общие параметры")]
		public string DbSpecDescription
		{
			get
			{
				return _dbSpecDescription;
			}
			set
			{
				_dbSpecDescription = value;
			}
		}

		[SpecFieldAttribute(Text = "DbSpecDescription/DbDescription/Name [Empty]", Category = "1. Общие параметры")]
		public string DescriptionOrName
		{
			get
			{
				// Falls back from the spec description, to the description, to the name. Empty
				// strings count the same as null. For example, with an empty spec description and
				// a description of "Труба ПВХ", the result is "Труба ПВХ".
				if (!string.IsNullOrEmpty(DbSpecDescription))
				{
					return DbSpecDescription;
				}
				if (!string.IsNullOrEmpty(DbDescription))
				{
					return DbDescription;
				}
				return DbName;
			}
		}

		[PropertyOrderAttribute(104)]
		[DataFieldPrimitiveAttribute(Text = "Нормативный документ", Name = "DbDocument", Category = "1. Общие параметры")]
		public string DbDocument
		{
			get
			{
				return _dbDocument;
			}
			set
			{
				_dbDocument = value;
			}
		}

		[DataFieldPrimitiveAttribute(Text = "Код оборудования, изделия, материала", Category = "1. Общие параметры")]
		[PropertyOrderAttribute(106)]
		public string Code
		{
			get
			{
				return _Code;
			}
			set
			{
				_Code = value;
			}
		}

		[DataFieldPrimitiveAttribute(Text = "Производитель", Category = "1. Общие параметры")]
		[PropertyOrderAttribute(107)]
		public string Manufacturer
		{
			get
			{
				return _Manufacturer;
			}
			set
			{
				_Manufacturer = value;
			}
		}

		[DataFieldParentAttribute(Text = "Изображение", Category = "1. Общие параметры", MainImage = true)]
		[DataOldImageFieldNameAttribute("DbImage")]
		[PropertyOrderAttribute(120)]
		public virtual DbImages DbImageRef { get; set; }

		/// <summary>
		/// The segment length in metres, as the field caption states.
		/// </summary>
		private double _segLength = 0;

		[DataFieldPrimitiveAttribute(Text = "Длина сегмента, м", Category = "2. Технические данные")]
		[PropertyOrderAttribute(201)]
		public virtual double SegLength
		{
			get
			{
				return _segLength;
			}
			set
			{
				_segLength = value;
			}
		}

		/// <summary>
		/// In the base class, Mass always reads as empty and its setter discards the value. Only
		/// DbScsTubeCanal stores it and exposes it as a data field.
		/// </summary>
		public virtual string Mass
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		#region DbObject

		/// <summary>
		/// Grouping by category is the same as grouping by series.
		/// </summary>
		public override string Category
		{
			get
			{
				return DbSeries;
			}
		}

		#endregion

		#region IPropertyGridImageProvider implementation

		System.Windows.Media.ImageSource Galmeria.Studio.Forms.IPropertyGridImageProvider.PropertyGridImage
		{
			get
			{
				if (DbImageRef == null)
				{
					return null;  // default image
				}
				// The grid image comes straight from the referenced image record.
				return DbImageRef.Image;
			}
		}

		string Galmeria.Studio.Forms.IPropertyGridImageProvider.PropertyGridImagePath
		{
			get
			{
				// No path is supplied, so the grid can get the image only through
				// PropertyGridImage.
				return null;
			}
		}

		public event EventHandler PropertyGridImageChanged;

		private void OnPropertyGridImageChanged()
		{
			if (PropertyGridImageChanged != null)
			{
				PropertyGridImageChanged(this, EventArgs.Empty);
			}
		}

		#endregion
	}

	/// <summary>
	/// Registers tubes under the data type name "ScsPipe" and places them under the pipes node of
	/// the cable-carrying systems category.
	/// </summary>
	[DataTypeAttribute(Name = "ScsPipe", Text = "Трубы",
		Category = "Кабеленесущие системы\\Трубы",
		Icon = Galmeria.ObjectLib.WireCommon.Images.connector)]
	public class DbScsTubeCanal : DbScsCanal
	{
		private string _Mass = "";

		public override Type ObjectType()
		{
			// Maps this record type to the project object type ScsTubeCanal.
			return typeof(ScsTubeCanal);
		}

		public override string ToString()
		{
			return DbName;
		}

		/// <summary>
		/// Hides the base class's static field. DbScsTubeCanal.EmptyObjRef reads this one, and
		/// DbScsCanal.EmptyObjRef still reads the base field. SetEmptyObject called on a tube
		/// instance writes only here.
		/// </summary>
		private static IDbObject _dbEmptyRef;

		/// <summary>
		/// Устанавливает пустое значение для объекта БД
		/// </summary>
		/// <param name="emptyObject">Пустая ссылка на объект БД</param>
		public override void SetEmptyObject(IDbObject emptyObject)
		{
			_dbEmptyRef = emptyObject;
		}

		/// <summary>
		/// Получить пустую ссылку на объект БД
		/// </summary>
		public static new IDbObject EmptyObjRef
		{
			get
			{
				return _dbEmptyRef;
			}
		}

		[PropertyOrderAttribute(300)]
		[DataFieldPrimitiveAttribute(Text = "Масса, кг/м", Category = "3. Механические данные")]
		public override string Mass
		{
			get
			{
				return _Mass;
			}
			set
			{
				_Mass = value;
			}
		}

		private double _internalDiameter;

		/// <summary>
		/// Both diameters are in millimetres and are shown in the dimensions category.
		/// </summary>
		[DataFieldPrimitiveAttribute(Text = "Внутренний диаметр, мм", Category = "4. Габариты")]
		[PropertyOrderAttribute(402)]
		public double InternalDiameter
		{
			get
			{
				return _internalDiameter;
			}
			set
			{
				_internalDiameter = value;
			}
		}

		private double _externalDiameter;

		[DataFieldPrimitiveAttribute(Text = "Внешний диаметр, мм", Category = "4. Габариты")]
		[PropertyOrderAttribute(403)]
		public double ExternalDiameter
		{
			get
			{
				return _externalDiameter;
			}
			set
			{
				_externalDiameter = value;
			}
		}
	}
}
