/*
 * A carrier element of a mount system, reached through Kit as DbGcMountSystem and identified by
 * LayerNumber and Number. The stand's LevelType decides which properties the Show* flags reveal
 * and which bolting records pass DbShelfFilter. It also decides how AutoSelect fills the selected
 * bolting. WidthSelection and HeightSelection read that selection, so they return 0 until
 * AutoSelect or the DbShelfSelection setter provides one. The perfotape and stud width case is the
 * exception. The export members derive the parent level, a height and a short label from the layer
 * and number.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
	//Уровень, полка
	[ItemSerializable]
	public class DbGcSystemPlain : DbGcMsPart
	{
		//из сериализации

		//номер яруса
		int _layerNumber;
		/// <summary>
		/// Номер яруса
		/// </summary>
		[PropertyOrder(100)]
		[Property(Text = "Номер яруса", Category = Galmeria.Core.CoreNames.Параметры, ReadOnly = true)]
		[DatabaseSerializable]
		public int LayerNumber
		{
			get { return _layerNumber; }
			// Category is built from LayerNumber, so a change raises OnTextChanged.
			set
			{
				_layerNumber = value;
				OnTextChanged();
			}
		}

		/// <summary>
		/// Автоматический подбор ширины
		/// </summary>
		[DynamicPropertyFilter(BrowserVisibleMemberNames.ShowLinkToDbFields, new string[] { "True", "Да" })]
		[DatabaseSerializable]
		[Property(Text = "Автоматический подбор ширины", Category = Galmeria.Core.CoreNames.Параметры)]
		[PropertyOrder(101)]
		public bool IsAutoSelection
		{
			get { return _isAutoSelection; }
			set { _isAutoSelection = value; }
		}

		/// <summary>
		/// Defaults to true, so AutoSelect asks the adaptor service for a shelf unless the user
		/// switches this off.
		/// </summary>
		bool _isAutoSelection = true;

		/// <summary>
		/// Привязка к сооружаемому канале БД
		/// </summary>
		[DynamicPropertyFilterAttribute(BrowserVisibleMemberNames.ShowDbShelf, new string[] { "True", "Да" })]//ShowDbShelf
		[Property(Text = "Привязка к БД", Category = Galmeria.Core.CoreNames.Параметры, EditorType = typeof(DbEditorExistObject))]
		[DynamicPropertyFilterAttribute(BrowserVisibleMemberNames.ShowLinkToDbFields, new string[] { "True", "Да" })]//ShowLinkToDbFields
		[PropertyOrder(101)]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
		public DbScsGutterBolting DbShelf
		{
			get { return _bolting; }
			set
			{
				_bolting = value;
				OnTextChanged();
			}
		}

		DbScsGutterBolting _bolting;

		/// <summary>
		/// Реализация фильтрации для DbShelf
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public bool DbShelfFilter(DbScsGutterBolting obj)
		{
			// Without a kit or stand every record is rejected. Each level type accepts one bolting
			// type, and the C and L brackets also require the matching console mount type. NO
			// rejects everything, and any other level type throws.
			DbGcMountSystem gutter = Kit as DbGcMountSystem;
			if (gutter == null) return false;
			if (gutter.Stand == null) return false;
			switch (gutter.Stand.LevelType)
			{
				case DbGcKnotLevelType.CONSOLE:
					if (obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CONSOLE)
						return true;
					break;
				case DbGcKnotLevelType.C_BRACKET:
					if (obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CONSOLE && obj.ConsoleMountType == ScsGcConsoleMountType.CELL)
						return true;
					break;
				case DbGcKnotLevelType.L_BRACKET:
					if (obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CONSOLE && obj.ConsoleMountType == ScsGcConsoleMountType.L_WALL)
						return true;
					break;
				case DbGcKnotLevelType.CROSSBAR:
					if (obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CROSSBAR)
						return true;
					break;
				case DbGcKnotLevelType.CRAMP:
					if (obj.СanalBoltingType == ScsGutterBoltingTypeEnum.CRAMP)
						return true;
					break;
				case DbGcKnotLevelType.PROFILE:
					if (obj.СanalBoltingType == ScsGutterBoltingTypeEnum.PROFILE)
						return true;
					break;
				case DbGcKnotLevelType.NO:
					return false;
				default:
					throw new ArgumentOutOfRangeException();
			}
			return false;
		}


		/// <summary>
		/// Отображает свойство "Привязка к БД" для сооружаемого канала
		/// </summary>
		[Property(Text = BrowserVisibleMemberNames.ShowLinkToDbFields, Category = Galmeria.Core.CoreNames.Параметры, Visible = false, ReadOnly = true)]
		public bool ShowLinkToDbFields
		{
			get
			{
				// The link fields are hidden when there is no kit or stand, or when the stand has
				// no levels.
				var gutter = Kit as DbGcMountSystem;
				if (gutter == null) return false;
				if (gutter.Stand == null) return false;
				if (gutter.Stand.LevelType == DbGcKnotLevelType.NO)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Отображает свойство "Привязка к БД" для перфоленты и шпилек
		/// </summary>
		[Property(Text = BrowserVisibleMemberNames.ShowDbShelf, Category = Galmeria.Core.CoreNames.Параметры, Visible = false, ReadOnly = true)]
		public bool ShowDbShelf
		{
			get
			{
				var gutter = Kit as DbGcMountSystem;
				if (gutter == null) return false;
				if (gutter.Stand == null) return false;
				// True only for console-like levels with manual selection. In the other cases the
				// read-only DbShelfSelection is shown instead, since its filter expects
				// ShowDbShelf to be False.
				switch (gutter.Stand.LevelType)
				{
					case DbGcKnotLevelType.CONSOLE:
					case DbGcKnotLevelType.CROSSBAR:
					case DbGcKnotLevelType.CRAMP:
					case DbGcKnotLevelType.C_BRACKET:
					case DbGcKnotLevelType.L_BRACKET:
						if (IsAutoSelection)
							return false;
						return true;
					case DbGcKnotLevelType.PROFILE:
					case DbGcKnotLevelType.NO:
						return false;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Длина профиля для несущего элемента
		/// </summary>
		[DynamicPropertyFilter(BrowserVisibleMemberNames.ShowDbProfileLength, new string[] { "True", "Да" })]//ShowDbProfileLength
		[DatabaseSerializable]
		[Property(Text = "Длина отрезка профиля, мм", Category = Galmeria.Core.CoreNames.Параметры)]
		[PropertyOrder(102)]
		public double DbProfileLength
		{
			get { return _length; }
			set { _length = value; }
		}
		/// <summary>
		/// Default length is 200 mm. AutoSelect overwrites it for profile levels when auto
		/// selection is on.
		/// </summary>
		double _length = 200;

		/// <summary>
		/// Отображает свойство для задачи длины DbProfileLength для профиля
		/// </summary>
		[Property(Text = BrowserVisibleMemberNames.ShowDbProfileLength, Category = Galmeria.Core.CoreNames.Параметры, Visible = false, ReadOnly = true)]
		public bool ShowDbProfileLength
		{
			get
			{
				var gutter = Kit as DbGcMountSystem;
				if (gutter == null) return false;
				// The length field is shown only for profile levels.
				if (gutter.Stand == null) return false;
				if (gutter.Stand.LevelType == DbGcKnotLevelType.PROFILE)
					return true;
				return false;
			}
		}

		//номер полки, полосы, профиля
		string _number;
		/// <summary>
		/// Номер
		/// </summary>
		[DatabaseSerializable]
		public string Number
		{
			get { return _number; }
			set
			{
				_number = value;
				// Text is built from Number, so a change raises OnTextChanged.
				OnTextChanged();
			}
		}

		public override string ToString()
		{
			return Text;
		}


		public override Enum Image
		{
			get
			{
				return Galmeria.ObjectLib.WireCommon.Images.GcKnotPlain;
			}
		}

		public override string Category
		{
			get
			{
				return String.Format("Ярус {0}", LayerNumber);
			}
		}

		public override string Text
		{
			get
			{
				return string.Format("Несущий элемент {0}", Number);
			}
		}

		public List<DbGcSystemGutter> Gutters
		{
			get
			{
				return GetChildren<DbGcSystemGutter>();
			}
		}

		#region методы для экспорта
		/// <summary>
		/// Уровень конструкции, который родительский для данного объекта
		/// </summary>
		public DbGcKnotLevel KnotLevel
		{
			get
			{
				var gutter = Kit as DbGcMountSystem;
				if (gutter == null) return null;
				if (gutter.Stand == null) return null;
				// Returns the first stand level whose Number equals LayerNumber, or null when
				// there is none.
				List<DbGcKnotLevel> levels = gutter.Stand.Stand.GetChildren<DbGcKnotLevel>();
				foreach (DbGcKnotLevel level in levels)
				{
					if (level.Number != LayerNumber) continue;
					return level;
				}
				return null;
			}
		}

		public double LevelHeight
		{
			get
			{
				var gutter = Kit as DbGcMountSystem;
				if (gutter.Stand == null) return 0;

                //Spredeno если прижатый к стене кронштейн
                if (gutter.Stand.StandType == DbGcKnotStandType.NO &&
                    gutter.Stand.LevelType == DbGcKnotLevelType.C_BRACKET &&
                    gutter.Stand.InstallType == DbGcKnotInstallType.WALL)
                {
                    double height = 0;
                    // Sorting a copy leaves the order of gutter.Plains untouched.
                    List<DbGcSystemPlain> plains = new List<DbGcSystemPlain>(gutter.Plains);
                    // Elements are visited from the highest layer down. Those with the same Number
                    // add their HeightSelection until this element is reached. Example: layers 3
                    // and 2 with heights 40 and 30 give 70 for layer 1.
                    plains.Sort((plain1, plain2) => plain2.LayerNumber.CompareTo(plain1.LayerNumber));//от большего номера к меньшему
                    foreach (var plain in plains)
                    {
                        if (plain.Number != this.Number) continue;
                        if (plain == this) break;
                        height += plain.HeightSelection;
                    }
                    return height;
                }

				// Every other configuration takes the height of the matching knot level.
				return KnotLevel.Height;
			}
		}

		public string Label
		{
			get
			{
				string subLayer = String.Empty;
				// Number "1" maps to A, "2" to B and anything else to N. For example, layer 3 with
				// Number "2" gives "3-B".
				switch (Number)
				{
					case "1":
						subLayer = "A";
						break;
					case "2":
						subLayer = "B";
						break;
					default:
						subLayer = "N";
						break;
				}
				return string.Format("{0}-{1}", LayerNumber, subLayer);
			}
		}

		#endregion методы для экспорта

		/// <summary>
		/// Запустить подбор
		/// </summary>
		public void AutoSelect()
		{
			// The selection is cleared first, so every early return leaves it null.
			_dbShelfSelection = null;
			var gutter = Kit as DbGcMountSystem;
			if (gutter == null) return;
			if (gutter.Stand == null) return;
			if (gutter.Stand.LevelType == DbGcKnotLevelType.NO) return;

			DbGcSystemGutter systemGutter = GetChild<DbGcSystemGutter>();
			DbGcKnotPlain plain = gutter.Stand.GetPlain(LayerNumber, Number);
			if (plain == null) return;
			// Profile levels always use the plain's profile. The length becomes the gutter depth
			// plus 50 only with auto selection and a known gutter, for example depth 300 gives
			// 350.
			if (gutter.Stand.LevelType == DbGcKnotLevelType.PROFILE)
			{
				_dbShelfSelection = plain.Profile;
				if (systemGutter != null)
				{
					if (IsAutoSelection && systemGutter.Gutter != null)
					{
						DbProfileLength = systemGutter.Gutter.GutterDepth + 50;//чуть больше лестницы
					}
				}
				return;
			}
			// Manual mode copies the user's DbShelf choice.
			if (IsAutoSelection == false)
			{
				_dbShelfSelection = DbShelf;
				return;
			}
			if (systemGutter == null || systemGutter.Gutter == null) return;
			// Auto mode delegates to the adaptor service, passing the gutter, the plain's series
			// and the level type.
			_dbShelfSelection = ScsWireCommonModule.GcDbAdaptorService.LinkShelf(systemGutter, plain.Seria,
				gutter.Stand.LevelType);
		}

		DbScsGutterBolting _dbShelfSelection;

		/// <summary>
		/// Результат подбора
		/// </summary>
		[Property(Text = "Привязка к БД", Category = Galmeria.Core.CoreNames.Параметры, ReadOnly = true)]
		[DynamicPropertyFilter(BrowserVisibleMemberNames.ShowDbShelf, new string[] { "False", "Нет" })]
		[DynamicPropertyFilter(BrowserVisibleMemberNames.ShowLinkToDbFields, new string[] { "True", "Да" })]
		[PropertyOrder(101)]
		public DbScsGutterBolting DbShelfSelection
		{
			get { return _dbShelfSelection; }
			set { _dbShelfSelection = value; }
		}

		/// <summary>
		/// Ширина несущего элемента
		/// </summary>
		public double WidthSelection
		{
			get
			{
				DbGcMountSystem gutter = Kit as DbGcMountSystem;
				if (gutter != null && gutter.Stand != null)
				{
					// Perfotape, or studs without levels: the width is the sum of the gutter
					// depths, for example 200 + 300 = 500, and the selection is ignored.
					if (gutter.Stand.StandType == DbGcKnotStandType.PERFOTAPE
						|| (gutter.Stand.StandType == DbGcKnotStandType.STUD && gutter.Stand.LevelType == DbGcKnotLevelType.NO))
					{
						//Для перфоленты: суммируем длину лестниц
						double res = 0;
						foreach (DbGcSystemGutter systemGutter in Gutters)
						{
							if (systemGutter.Gutter == null) continue;
							res += systemGutter.Gutter.GutterDepth;
						}
						return res;
					}
				}
				if (_dbShelfSelection == null) return 0;
				// Profiles report the user-set cut length, and other boltings report their
				// catalogue Length.
				if (_dbShelfSelection.СanalBoltingType == ScsGutterBoltingTypeEnum.PROFILE)
					return DbProfileLength;
				return _dbShelfSelection.Length;
			}
		}

		/// <summary>
		/// Высота несущего элемента
		/// </summary>
		public double HeightSelection
		{
			get
			{
				if (_dbShelfSelection == null) return 0;
				// Boltings whose IsHeight is false contribute no height.
				if (_dbShelfSelection.IsHeight == false) return 0;
				return _dbShelfSelection.Heigth;
			}
		}

	}
}
