/*
 * Holds a kit record whose structure lives in a single DbGcKnotStand child: label, name,
 * description, catalog and image, plus stand type, level count, level type, knot type and install
 * type. OnCreateInDb adds the stand and sets its initial shape. Setters that reshape the stand
 * return early while IsDbSerialization is set, so loading stored values does not rebuild or clear
 * it. Each enum property has an int twin for storage. GetChildDbObjects turns the stand's bolting,
 * material and utilities into specification objects with computed counts.
 */
using System;
using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.Data.Forms.WPF;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS {
	#region DbGutterUtilitySet
	[ItemSerializable,
	DataType(Text = "Конфигурации узлов крепления", Category = "Кабеленесущие системы\\Крепления лотков"),
	DbConverter(typeof (DbGcKnotConverter))]
	public partial class DbScsGutterUtilitySet : DbKit, IPropertyGridImageProvider, INotSpecExtraEquipment {
		#region Переменные
		/// <summary>
		/// Cached picture, handed back to GeneratePicture on every Bitmap read; the returned image
		/// replaces it.
		/// </summary>
		private System.Windows.Media.ImageSource _bitmap;
		private DbGcKnotLevelType _levelType;
		private ScsGcStandType _knotType;
		private DbGcKnotInstallType _insatallType;
		/// <summary>
		/// A non-empty label, so Text and ToString show something before a label is set.
		/// </summary>
		private string _dbLabel = "-";
		private string _dbName = string.Empty;
		private string _dbDescription = string.Empty;
		private string _dbCatalog = string.Empty;
		private DbGcKnotStandType _standType = DbGcKnotStandType.NO;
		/// <summary>
		/// Starts at one level; the LevelCount setter never lets it drop to zero or below.
		/// </summary>
		private int _levelCount = 1;

		#endregion

		/// <summary>
		/// When the base control is a KitStructViewer, its tree does not expand items under a
		/// DbGcKnotLevel or DbUtilityUnit items; any other control type yields null because of the
		/// as-cast.
		/// </summary>
		public override Data.Forms.IDbPropertyCustomControl DbPropertyCustomControl {
			get {
				KitStructViewer retControl = base.DbPropertyCustomControl as KitStructViewer;
				if (retControl != null) {
					retControl.TreeControl.ExpandFilter = item => !(item.Parent is DbGcKnotLevel) && !(item is Acad.DbUtilityUnit);
				}
				return retControl;
			}
		}

		#region Свойства

		public override bool HasBitmap {
			get { return true; }
		}

		public override System.Windows.Media.ImageSource Bitmap {
			get {
				_bitmap = ScsWireCommonModule.PictureGenarator.GeneratePicture(this, _bitmap);
				return _bitmap;
			}
		}

		public override string Text {
			get { return DbLabel; }
		}

		#endregion

		#region Методы
		/// <summary>
		/// The stand must be added first, because the LevelCount and KnotType setters reach it
		/// through Stand; LevelCount = 1 still reshapes the stand, since the setter has no equality
		/// check.
		/// </summary>
		public override void OnCreateInDb() {
			base.OnCreateInDb();
			DbGcKnotStand standItem = new DbGcKnotStand();
			Children.Add(standItem);
			LevelCount = 1;
			KnotType = ScsGcStandType.ONE_SIDE;
		}
		#endregion

		#region Данные


		/// <summary>
		/// Stored under the field name DbName, while the DbName property below is stored as
		/// DbDescription. The setter raises OnTextChanged because Text returns this label.
		/// </summary>
		[Galmeria.Data.DataFieldPrimitive(Name = "DbName", Text = "Обозначение", Main = true, Category = "1. Общие параметры"),
		PropertyOrder(100)]
		public string DbLabel {
			get { return _dbLabel; }
			set { _dbLabel = value;
			this.OnTextChanged();
			}
		}

		[Galmeria.Data.DataFieldPrimitive(Name = "DbDescription", Text = "Наименование", MaxLength = 4096, Category = "1. Общие параметры"), PropertyOrder(101)]
		public override string DbName {
			get { return _dbName; } set {
				_dbName = value;
			} }

		[Galmeria.Data.DataFieldPrimitive(Name = "Description", Text = "Описание", MaxLength = 4096, Category = "1. Общие параметры", EditorType = typeof (Galmeria.Wpf.PropertyGrid.Editors.MultilineEditor)), PropertyOrder(102)]
		public string DbDescription {
			get { return _dbDescription; }
			set {
				_dbDescription = value;
			}
		}

		[Galmeria.Data.DataFieldPrimitive(Text = "Каталог", MaxLength = 4096, Category = "1. Общие параметры", Description = "Для организации сложной иерархии используйте символ '\\' для разделения ступеней."),
		PropertyOrder(104)]
		public string DbCatalog {
			get { return _dbCatalog; }
			// The catalog path also becomes the kit's Category.
			set { Category = _dbCatalog = value; }
		}

		[Galmeria.Data.DataFieldParent(Text = "Изображение", Category = "1. Общие параметры", MainImage = true), PropertyOrder(105),
		DataOldImageFieldName("DbImage")]
		public virtual DbImages DbImageRef { get; set; }

		[Galmeria.Data.DataFieldPrimitive(Text = "Тип крепления ярусов", Category = "3. Состав крепления"),
		DatabaseSerializable, PropertyOrder(100)]
		public DbGcKnotStandType StandType {
			get { return _standType; }
			// Outside deserialization, any assignment clears the stand's bolting and material,
			// even when the value is unchanged.
			set {
				_standType = value;
				if (IsDbSerialization) return;
				Stand.Bolting = null;
				Stand.Material = null;
			}
		}
		public int StandTypeDbEnum { get { return (int)StandType; } set { StandType = (DbGcKnotStandType)value; } }

		[Galmeria.Data.DataFieldPrimitive(Text = "Количество креплений ярусов", Category = "3. Состав крепления"),
		DatabaseSerializable, PropertyOrder(101)]
		public DbGcKnotStandStructureType StructureType { get; set; }

		public int StructureTypeDbEnum { get { return (int)StructureType; } set { StructureType = (DbGcKnotStandStructureType)value; } }

		[Galmeria.Data.DataFieldPrimitive(Text = "Тип несущего элемента", Category = "3. Состав крепления"),
		DatabaseSerializable, PropertyOrder(102)]
		public DbGcKnotLevelType LevelType {
			get { return _levelType; }
			set {
				_levelType = value;
			}
		}
		public int LevelTypeDbEnum { get { return (int)LevelType; } set { LevelType = (DbGcKnotLevelType)value; } }

		/// <summary>
		/// Values of zero or less are ignored without error, leaving the previous count. After
		/// resizing, the current knot type is applied again through SetLevelType.
		/// </summary>
		[Galmeria.Data.DataFieldPrimitive(Text = "Количество ярусов", Category = "2. Структура узла крепления"), PropertyOrder(103)]
		public int LevelCount {
			get { return _levelCount; }
			set {
				if (value <= 0) return;
				_levelCount = value;
				if (IsDbSerialization) return;
				Stand.SetLevelCount(_levelCount);
				Stand.SetLevelType(_knotType);
			}
		}

		[Galmeria.Data.DataFieldPrimitive(Text = "Односторонняя/Двухсторонняя", Category = "2. Структура узла крепления"), PropertyOrder(103)]
		public ScsGcStandType KnotType {
			get { return _knotType; }
			// Outside deserialization, each assignment reapplies the level type to the stand.
			set {
				_knotType = value;
				if (IsDbSerialization) return;
				Stand.SetLevelType(_knotType);
			}
		}
		public int KnotTypeDbEnum { get { return (int)KnotType; } set { KnotType = (ScsGcStandType)value; } }

		[Galmeria.Data.DataFieldPrimitive(Text = "Крепление", Category = "2. Структура узла крепления"),
		PropertyOrder(103)]
		public DbGcKnotInstallType InstallType {
			get { return _insatallType; }
			set {
				_insatallType = value;
			}
		}
		public int InstallTypeDbEnum { get { return (int)InstallType; } set { InstallType = (DbGcKnotInstallType)value; } }

		/// <summary>
		/// Looked up through GetChild on every access, with no cached field.
		/// </summary>
		public DbGcKnotStand Stand { get { return GetChild<DbGcKnotStand>(); } }
		#endregion

		#region Переопределенные методы
		public override string ToString() {
			return DbLabel;
		}
		#endregion
		#region Методы позволяющие работать с паспортизацией hack 15.03.2013
		public override Enum Image { get { return Galmeria.ObjectLib.WireCommon.Images.GcKnot; } }
		#endregion hack

		#region данные(устарели)
		//Пусть пока будет
		[DataFieldPrimitive(Text = "Серия несущего элемента", Category = "2. Серия конфигурации", TypeConverter = typeof (DbValueListConverter<string>), Visible = false),
		PropertyOrder(201), DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
		public string Seria { get; set; }
		#endregion
		#region Методы(устарели)
		//Пусть пока будет
		public DbGcKnotPlain GetPlain(int LevelNumber, string number) {
			// Returns the first plain with the given number inside the first level that has one,
			// or null if none match.
			foreach (DbGcKnotLevel lvl in Stand.Levels) {
				if (lvl.Number == LevelNumber) {
					foreach (DbGcKnotPlain pln in lvl.Plains) {
						if (pln.Number == number) {
							return pln;
						}
					}
				}
			}
			return null;
		}

		#endregion
		#region метод для ведов
		/// <summary>
		/// Список доочернних объектов попадающих в спецификацию трассы
		/// </summary>
		/// <returns></returns>
		internal List<Acad.IDbSpecificationObject> GetChildDbObjects() {
			List<Acad.IDbSpecificationObject> ChildList = new List<Acad.IDbSpecificationObject>();
			// Bolting is listed only when the stand uses a bolting table and has a bolting chosen.
			if (Stand.IsBoltingTable && Stand.Bolting != null) {
				ScsGutterBolting boltingObj = new ScsGutterBolting();
				boltingObj.DbId = Stand.Bolting.DbId;
				// POST and SUPPORT take the bolting count as is. PROFILE and STUD divide it by how
				// many stand lengths one profile or stud covers and round up. For example, a
				// profile length of 3000 with a stand length of 600 gives k1 = 5, and 4 boltings
				// give 4 / 5 = 0.8, so the count is 1. If the length is not positive, or the stand
				// type is any other, SpecCount is left unset.
				switch (StandType) {
					case DbGcKnotStandType.POST:
					case DbGcKnotStandType.SUPPORT:
						boltingObj.SpecCount = Stand.GetBoltingCount();
						break;
					case DbGcKnotStandType.PROFILE:
						if (Stand.Bolting.ProfileLength > 0) {
							double k1 = Stand.Bolting.ProfileLength / Stand.Length;
							boltingObj.SpecCount = Math.Ceiling(Stand.GetBoltingCount() / k1);
						}
						break;
					case DbGcKnotStandType.STUD:
						if (Stand.Bolting.Heigth > 0) {
							double k2 = Stand.Bolting.Heigth / Stand.Length;
							boltingObj.SpecCount = Math.Ceiling(Stand.GetBoltingCount() / k2);
						}
						break;
				}
				ChildList.Add(boltingObj);
			}
			if (Stand.IsMaterialTable && Stand.Material != null) {
				CAE.CaeMaterialUtility materialObj = new CAE.CaeMaterialUtility();
				materialObj.DbId = Stand.Material.DbId;
				materialObj.SpecCount = Stand.Length / 1000; /* Length in kit in millimeter, we must be convert its in meter */
				// Perforated tape counts twice the length.
				if (StandType == DbGcKnotStandType.PERFOTAPE)
					materialObj.SpecCount *= 2;
				ChildList.Add(materialObj);
			}
			// Utilities of every plain on every level come first, then the stand's own utilities,
			// with 1 as the second argument in each call.
			foreach (DbGcKnotLevel Level in Stand.Levels) {
				foreach (DbGcKnotPlain Plain in Level.Plains) {
					ChildList.AddRange(Acad.DbUtilityUnit.GetUtilities(Plain, 1));
				}
			}
			ChildList.AddRange(Acad.DbUtilityUnit.GetUtilities(Stand, 1));
			return ChildList;
		}

		#endregion
	}
	#endregion
	#region Definition of interface IPropertyGridImageProvider.
	partial class DbScsGutterUtilitySet {
		#region IPropertyGridImageProvider Members

		System.Windows.Media.ImageSource IPropertyGridImageProvider.PropertyGridImage {
			// No image when no image reference is set.
			get { return DbImageRef == null ? null : DbImageRef.Image; }
		}

		string IPropertyGridImageProvider.PropertyGridImagePath {
			get { return null; }
		}

		public event EventHandler PropertyGridImageChanged;

		private void OnPropertyGridImageChanged() {
			// Raised only when there are subscribers.
			if (PropertyGridImageChanged != null) PropertyGridImageChanged(this, EventArgs.Empty);
		}
		#endregion
	}
	#endregion
}
