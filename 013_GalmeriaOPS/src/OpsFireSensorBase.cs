/*
 * Catalogue record for a fire sensor base. It holds name, description, code, manufacturer, image,
 * mass and size fields for the database and the property grid. In the specification it always
 * counts as one piece, has no child items, and is filed under its series as category. The reserve
 * factor lives in a static field shared by all records, and the grid image comes from the linked
 * DbImages entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Reflection;
using Galmeria.Wpf.PropertyGrid.Editors;

namespace Galmeria.OPS
{
	/// <summary>
	/// База данных базовых оснований пожарных извещателей
	/// </summary>
	[DataType(Name = "OpsFireSensorBase", Text = "Базовые основания", Category = "Устройства\\Пожарная сигнализация")]
	[CAE.SpecTable(Text = "Базовые основания", Category = "Извещатели")]
	public class OpsFireSensorBase : CategoryUtilsProviderBase, IDbSpecificationObject, IDbIdProvider, IPropertyGridImageProvider
	{
		/// <summary>
		/// Unlike most string fields here, code and manufacturer start as null rather than as an
		/// empty string.
		/// </summary>
		private string _dbCode;
		private string _dbName = "";
		private string _dbSeries = "";
		private string _dbDescription = "";
		private string _dbSpecDescription = "";
		private string _dbDocument = "";
		private string _manufacturer;
		/// <summary>
		/// Mass is kept as text, not as a number.
		/// </summary>
		private string _mass;
		private double _height;
		private double _width;
		private double _depth;
		/// <summary>
		/// One value for every record of this type; the Zip property reads and writes it.
		/// </summary>
		private static double _zipStatic;
		/// <summary>
		/// Holds -1 until DbId is assigned.
		/// </summary>
		private int _dbId = -1;

		/// <summary>
		/// Наименоване(Тип) элемента БД
		/// </summary>
		[PropertyOrder( 100 )]
		[DataFieldPrimitive(Name = "Name", Text = "Наименование (Тип)", Category = CAE.DbCategories.CommonParameter, Main = true)]
		public string DbName
		{
			// Assigned directly, not through the category helper used by DbSeries.
			get { return _dbName; }
			set { _dbName = value; }
		}

		/// <summary>
		/// Серия данных элемента БД
		/// </summary> 
		[PropertyOrder( 101 )]
        [DataFieldPrimitive(Name = "Series", Text = "Серия", Category = CAE.DbCategories.CommonParameter)]
		public string DbSeries
		{
			get { return _dbSeries; }
			// The series goes through the category helper because Category returns it.
			set { SetCategoryChangedValue( ref _dbSeries, value ); }
		}

		/// <summary>
		/// Описание элемента БД
		/// </summary>
		/// 
		[DataFieldPrimitive( Text = "Описание", Name = "Description", Category = CAE.DbCategories.CommonParameter, EditorType = typeof(MultilineEditor), MaxLength = 4096 )]
		[PropertyOrder( 102 )]
		public string DbDescription
		{
			get { return _dbDescription; }
			set { _dbDescription = value; }
		}

		/// <summary>
		/// Описание для спецификации
		/// </summary>
		[DataFieldPrimitive(Text = "Описание в спецификации", Name = "SpecDescription", Category = CAE.DbCategories.CommonParameter)]
		[PropertyOrder( 103 )]
		public string DbSpecDescription
		{
			get { return _dbSpecDescription; }
			set { _dbSpecDescription = value; }
		}

		/// <summary>
		/// Нормативный документ
		/// </summary>
		[DataFieldPrimitive(Text = "Нормативный документ", Name = "DbDocument", Category = CAE.DbCategories.CommonParameter)]
		[PropertyOrder( 104 )]
		public string DbDocument
		{
			get { return _dbDocument; }
			set { _dbDocument = value; }
		}
		
		/// <summary>
		/// Код
		/// </summary>
		[PropertyOrder( 105 )]
		[DataFieldPrimitive( Text = "Код оборудования, изделия, материала", Name = "Code", Category = CAE.DbCategories.CommonParameter )]
		public string DbCode
		{
			get { return _dbCode; }
			set { _dbCode = value; }
		}

		/// <summary>
		/// Производитель
		/// </summary>
		[PropertyOrder( 106 )]
		[DataFieldPrimitive( Text = "Производитель", Name = "Manufacturer", Category = CAE.DbCategories.CommonParameter )]
		public string Manufacturer
		{
			get { return _manufacturer; }
			set { _manufacturer = value; }
		}

		/// <summary>
		/// Картинка
		/// </summary>
		[DataFieldParent( Text = "Изображение", Category = CAE.DbCategories.CommonParameter, MainImage = true )]
		[DataOldImageFieldName("DbImage")]
		[PropertyOrder(107)]
		public virtual DbImages DbImageRef{ get; set; }

		/// <summary>
		/// Масса,кг
		/// </summary>
		[DataFieldPrimitive( Text = "Масса, кг", Name = "Mass", Category = "2. Механические данные" )]
		[PropertyOrder( 304 )]
		public string Mass
		{
			get { return _mass; }
			set { _mass = value; }
		}

		/// <summary>
		/// Высота
		/// </summary>
		[PropertyOrder( 400 )]
		[DataFieldPrimitive( Text = "Высота, мм", Category = "3. Габариты" ) ]
		public double DbHeight
		{
			get { return _height; }
			set { _height = value; }
		}

		/// <summary>
		/// Ширина
		/// </summary>
		[PropertyOrder( 401 )]
		[DataFieldPrimitive( Text = "Ширина, мм", Category = "3. Габариты" ) ]
		public double DbWidth
		{
			get { return _width; }
			set { _width = value; }
		}

		/// <summary>
		/// Глубина
		/// </summary>
		[PropertyOrder( 402 )]
		[DataFieldPrimitive( Text = "Глубина, мм", Category = "3. Габариты" ) ]
		public double DbDepth
		{
			get { return _depth; }
			set { _depth = value; }
		}

		/// <summary>
		/// Returns a new empty list on each read, so a base has no child items in the
		/// specification.
		/// </summary>
		List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
		{
			get { return new List<IDbSpecificationObject>(); }
		}
		
		/// <summary>
		/// Количество
		/// </summary>
		[SpecField( Text = "Количество, шт.")]
		public double SpecCount
		{
			// Always one piece; assignments are ignored.
			get { return 1; }
			set { }
		}

		/// <summary>
		/// Признак присутствия объекта в спецификации
		/// </summary>
		public bool IsSpec
		{
			// Always included in the specification; the setter does nothing.
			get { return true; }
			set { }
		}
		
		/// <summary>
		/// Id-объекта
		/// </summary>
		public int DbId
		{
			get { return _dbId; }
			set { _dbId = value; }
		}

		public override string Category
		{
			// The series doubles as the category; assigning Category has no effect.
			get { return DbSeries; }
			set { }
		}

		public static double ZipStatic
		{
			get { return _zipStatic; }
			set { _zipStatic = value; }
		}

		/// <summary>
		/// Коэффициент запаса
		/// </summary>
		[SpecField(Text = "Коэфициент запаса, %")]
		public double Zip
		{
			// Stored as a percentage and read as a multiplier. After Zip = 10 the shared field
			// holds 10, and Zip returns 1 + 10/100 = 1.1 for every record.
			get { return 1 + ZipStatic / 100; }
			set { ZipStatic = value; }
		}

		#region Обслуживание свойств категорий пользователя

		/// <summary>
		/// Задать свойство категорий
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="valRef"></param>
		/// <param name="newValue"></param>
		protected void SetCategoryChangedValue<T>( ref T valRef, T newValue )
		{
			// Hands the backing field by reference, the new value and this record to
			// CategoryUtils.
			CategoryUtils.SetCategoryChangedValue( ref valRef, newValue, this );
		} 

		#endregion

		#region Implementation of IPropertyGridImageProvider

		ImageSource IPropertyGridImageProvider.PropertyGridImage
		{
			// Null when no image record is linked.
			get { return DbImageRef == null ? null : DbImageRef.Image; }
		}

		string IPropertyGridImageProvider.PropertyGridImagePath
		{
			get { return null; }
		}

		public event EventHandler PropertyGridImageChanged;

		/// <summary>
		/// Copies the handler to a local first, so a subscriber removed between the null check and
		/// the call cannot cause a null invocation.
		/// </summary>
		public void OnPropertyGridImageChanged(EventArgs e)
		{
			var handler = PropertyGridImageChanged;
			if (handler != null)
				handler(this, e);
		}

		#endregion
	}
}
