/*
 * DbScsPanel is the base database record for panel devices, holding the general and technical
 * fields shown in the property grid. Its string fields start empty and SlotSize starts at 1.
 * DbName is mirrored into Text, and Category returns DbSeries, so records are grouped by series.
 * The block names offered for the panel graphic come from a static delegate registered from
 * outside, and the property grid image is taken from DbImageRef.
 */
namespace Galmeria.SCS.DbObjects {
	using System;
	using System.Collections.Generic;
	using System.Windows.Media;
	using Galmeria.ObjectLib.WireCommon;
	using Galmeria.OPS;
	using Galmeria.Studio.Forms;
	using Galmeria.Studio.Reflection;
	using Galmeria.Data;
	using Galmeria.Reflection;
	using Galmeria.Studio;
	using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.CAE;
using Galmeria.Design;

	/// <summary>
	/// Базовый класс для организаторов и вертикальных центров
	/// </summary>
	[ItemSerializable]
	public class DbScsPanel : DbContactTrainProvider, IPropertyGridImageProvider {
		private string _Name = "";
		private string _dbSeries = "";
		private string _Description = "";
		private string _dbSpecDescription = "";
		private string _dbDocument = "";
		private string _Code = "";
		private string _Manufacturer = "";
		private string _Mass = "";
		private int _slotSize = 1;

		/// <summary>
		/// Set in the constructor so every new panel record starts with ShowTree off.
		/// </summary>
		public DbScsPanel() {
			ShowTree = false;
		}

		#region Properies

		/// <summary>
		/// Название (тип) 
		/// </summary>
		[DataFieldPrimitive(Name = "Name", Text = "Наименование (Тип)", Main = true, Category = "1. Общие параметры")]
		[PropertyOrder(100)]
		public override string DbName {
			get { return _Name; }
			// Text follows the name, so the displayed text matches DbName after each assignment.
			set { _Name = value; this.Text = value; }
		}

		/// <summary>
		/// Серия
		/// </summary>
		[DataFieldPrimitive(Text = "Серия", Name = "Series", Category = "1. Общие параметры")]
		[PropertyOrder(101)]
		public string DbSeries {
			get { return _dbSeries; }
			// The series is also what Category returns, so it is written through
			// SetCategoryChangedValue instead of a plain assignment.
			set { SetCategoryChangedValue(ref _dbSeries, value); }
		}

		/// <summary>
		/// Описание
		/// </summary>
		[DataFieldPrimitive(Text = "Описание", Name = "Description", EditorType = typeof(MultilineEditor), MaxLength = 4096, Category = "1. Общие параметры")]
		[PropertyOrder(102)]
		public string DbDescription {
			get { return _Description; }
			set { _Description = value; }
		}

		/// <summary>
		/// Описание в спецификации
		/// </summary>
		[DataFieldPrimitive(Text = "Описание в спецификации", Name = "SpecDescription", Category = "1. Общие параметры")]
		[PropertyOrder(103)]
		public string DbSpecDescription {
			get { return _dbSpecDescription; }
			set { _dbSpecDescription = value; }
		}

		/// <summary>
		/// DbSpecDescription or DbDescription or DbName 
		/// </summary>
		[SpecField(Text = "DbSpecDescription Or DbDescription Or DbName [Empty]", Category = "1. Общие параметры")]
		public string DbSpecDescriptionOrDbDescriptionOrDbName {
			// Returns the first non-empty value of the three fields, checked in order. For
			// example, an empty SpecDescription with Description "Панель 1U" yields "Панель 1U".
			// DbName is returned as is, even when it is empty.
			get {
				if(!string.IsNullOrEmpty(DbSpecDescription)) {
					return DbSpecDescription;  
				} 
				else if(!string.IsNullOrEmpty(DbDescription)) {
					return DbDescription;
				}
				else {
					return DbName;
				}
			}
		}

		/// <summary>
		/// Нормативный документ
		/// </summary>
		[DataFieldPrimitive(Text = "Нормативный документ", Name = "DbDocument", Category = "1. Общие параметры")]
		[PropertyOrder(104)]
		public string DbDocument {
			get { return _dbDocument; }
			set { _dbDocument = value; }
		}

		/// <summary>
		/// Код оборудования, изделия, материала
		/// </summary>
		[DataFieldPrimitive(Text = "Код оборудования, изделия, материала", Category = "1. Общие параметры")]
		[PropertyOrder(106)]
		public string Code {
			get { return _Code; }
			set { _Code = value; }
		}

		/// <summary>
		/// Завод изготовитель
		/// </summary>
		[DataFieldPrimitive(Text = "Производитель", Category = "1. Общие параметры")]
		[PropertyOrder(107)]
		public string Manufacturer {
			get { return _Manufacturer; }
			set { _Manufacturer = value; }
		}

		/// <summary>
		/// Масса
		/// </summary>
		[DataFieldPrimitive(Text = "Масса", Category = "2. Технические данные")]
		[PropertyOrder(280)]
		public string Mass {
			get { return _Mass; }
			set { _Mass = value; }
		}

		/// <summary>
		/// Параметр SLOT-SIZE
		/// </summary>
		[DataFieldPrimitive(Text = "Высота (Units)", Category = "2. Технические данные")]
		[PropertyOrder(201)]
		public int SlotSize {
			get { return _slotSize; }
			// Any value of zero or less is stored as 1: 0 or -2 become 1, while 3 stays 3.
			set {
				if (value > 0)
					_slotSize = value;
				else
					_slotSize = 1;
			}
		}

		#region Блоки УГО

		private string _blockName;

		/// <summary>
		/// Имя блока УГО
		/// </summary>
		[DataFieldPrimitive(Text = "Имя блока УГО", Name = "BlockName", Category = "Вид панели(УГО)", TypeConverter=typeof(ValueListConverter<string>))]
		public string BlockName {
			get { return _blockName; }
			set { _blockName = value; }
		}

		/// <summary>
		/// Returns an empty list when no delegate is registered. Otherwise it copies into a new
		/// list the names the delegate gives for PanelSizeEnum.SIZE_19 only.
		/// </summary>
		public List<string> BlockNameValues {
			get {
				if (ViewDel == null)
					return new List<string>();
				var items = new List<string>();
				items.AddRange(ViewDel(PanelSizeEnum.SIZE_19));
				return items;
			}
		}

		/// <summary>
		/// Static, so one delegate serves every panel record.
		/// </summary>
		private static UgoPanelViewDelegate _viewDel;

		public static UgoPanelViewDelegate ViewDel {
			get { return _viewDel; }
			set { _viewDel = value; }
		}

		public delegate string[] UgoPanelViewDelegate(PanelSizeEnum PanelType);

		#endregion

		/// <summary>
		/// Изображение
		/// </summary>
		[DataFieldParent(Text="Изображение", Category = "1. Общие параметры", MainImage=true)]
		[DataOldImageFieldName("DbImage")]
		[PropertyOrder(108)]
		public virtual DbImages DbImageRef { get; set; }

		#endregion

		#region IDataItem Members

		public override string Category {
			get { return DbSeries; }
		}

		#endregion

		#region IPropertyGridImageProvider Members

		/// <summary>
		/// Returns null when no image record is attached; the image path below is always null.
		/// </summary>
		ImageSource IPropertyGridImageProvider.PropertyGridImage {
			get {
				if(DbImageRef == null) {
					return null;
				}
				return DbImageRef.Image;
			}
		}

		string IPropertyGridImageProvider.PropertyGridImagePath {
			get {
				return null;
			}
		}

		public event EventHandler PropertyGridImageChanged;

		/// <summary>
		/// Raises PropertyGridImageChanged only when there are subscribers.
		/// </summary>
		private void OnPropertyGridImageChanged() {
			if (PropertyGridImageChanged != null)
				PropertyGridImageChanged(this, EventArgs.Empty);
		}

		#endregion
	}
}
