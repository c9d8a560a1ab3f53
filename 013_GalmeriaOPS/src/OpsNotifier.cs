/*
 * Models a notifier device and a control device placed on a drawing, with data from a linked
 * database record. The notifier's read-only sound chain runs from database levels, through count,
 * power and distance, to voltage loss, ending in SoundLevel. That chain is SoundSum, SoundMax,
 * Sound3m, SoundL, SoundLossU and SoundLevel. Changes to binding, mounting height or the
 * supporting vector call NotifierSoundZoneService.DrawSoundZone to redraw the zone. The
 * property-grid menu class lets the user refresh the zone or pick a supporting point in the
 * drawing. The control device supplies the numbers that notifiers use for their marks.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Studio.DocCore;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using Galmeria.Data;
using Galmeria.Studio.Forms;
using Galmeria.CAE.MarkService;
using Galmeria.Platform;
using Galmeria.OPS.DbObjects;
using Galmeria.Reflection;
using Galmeria.Data.UI;
using Galmeria.Electrica;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Utils.NetLib;
using Environment = System.Environment;

namespace Galmeria.OPS
{
	/// <summary>
	/// оповещатели
	/// </summary>
	[Galmeria.Reflection.NoteTable(Text = "Оповещатели")]
	[Galmeria.CAE.SpecTable(Text = "Оповещатель", Category = "Оповещатели")]
	[Galmeria.Acad.UgoType(5004, Text = "Оповещатели", Version = OpsNotifier.version)]
	[Galmeria.Studio.Forms.PropertyGridMenuProvider(typeof(OpsNotifierMenu))]
	public class OpsNotifier : OpsDevice, Galmeria.CAE.ILabeledObjectEx, Galmeria.Electrica.ICaeConsumerSectionObject, IMultipleMarkObject
	{
		/// <summary>
		/// MarkVariantId returns this when Db.NotifierType is Pointer.
		/// </summary>
		public const String POINTER = "pointer";
		/// <summary>
		/// MarkVariantId returns this for every notifier type other than Pointer.
		/// </summary>
		public const String NORMAL = "normal";

		/// <summary>
		/// Passed as Version to the UgoType attribute on the class.
		/// </summary>
		public const int version = 21;

		/// <summary>
		/// Static, so one switch covers every notifier. When true, SoundLevel adds SoundLossU, and
		/// ShowVoltageLoss shows the voltage properties in the grid.
		/// </summary>
		public static bool CalcVoltageLoss { get; set; }

		/// <summary>
		/// ссылка на базу данных
		/// </summary>
		[Galmeria.CAE.SpecField(Text = "Привязка к БД")]
		public DbOpsNotifier Db => this.DbRef as DbOpsNotifier;

		#region Overrides of ItemBase

		/// <summary>
		/// After the base layer setup, looks up three optional layers whose names are the type name
		/// plus _AXE, _CONE or _SUPPORTING_VECTOR. Each one is created on this object's paper only
		/// if the layer settings define it; the rest are skipped.
		/// </summary>
		protected override void SetDefaultObjectLayer()
		{
			base.SetDefaultObjectLayer();

			var axeLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(OpsNotifier).Name + "_AXE");
			if (axeLayer != null)
			{
				Galmeria.Acad.ToolwareModule.LayerService.CreateLayer(this.AcId.paperId, axeLayer);
			}

			var coneLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(OpsNotifier).Name + "_CONE");
			if (coneLayer != null)
			{
				Galmeria.Acad.ToolwareModule.LayerService.CreateLayer(this.AcId.paperId, coneLayer);
			}

			var vectorLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(OpsNotifier).Name + "_SUPPORTING_VECTOR");
			if (vectorLayer != null)
			{
				Galmeria.Acad.ToolwareModule.LayerService.CreateLayer(this.AcId.paperId, vectorLayer);
			}
		}

        #endregion

        #region Overrides of AcadNode

        /// <summary>
        /// Appends the count line to the base tooltip. The final SPL line is added only for sound
        /// notifiers, matching the filters that hide the sound properties otherwise.
        /// </summary>
        public override string GetTooltipString()
		{
			var retStr = base.GetTooltipString();
			retStr += Environment.NewLine;
			retStr += $"Кол-во оповещателей в точке, N = {this.NotifiersCount}шт.{Environment.NewLine}";
			if (this.IsSoundNotifier)
			{
				retStr += string.Format($"SPL. Итоговое = {this.SoundLevel}дБ");
			}
			return retStr;
		}
		#endregion

		/// <summary>
		/// Backed by IsWoGraphicsVisible. An unchanged value returns early with no redraw, and the
		/// zone is drawn only when the value turns on.
		/// </summary>
		[PropertyOrder(200)]
		[DynamicPropertyFilter(nameof(ShowSoundZonePrp), "True")]
		[Galmeria.Reflection.Property(Text = "Отображать звуковую зону", Category = "2. Оповещение")]
		public bool ShowSoundZone
		{
			get
			{
				return IsWoGraphicsVisible;
			}
			set
			{
				if (IsWoGraphicsVisible == value) return;
				IsWoGraphicsVisible = value;
				if (value)
					OpsModule.NotifierSoundZoneService.DrawSoundZone(this, false);
			}
		}

		[Property(Visible = false)]
		public bool ShowSoundZonePrp
		{
			// Feeds the DynamicPropertyFilter on ShowSoundZone and IsUserSupportingVector, so
			// those stay hidden when the service reports no zone support.
			get { return OpsModule.NotifierSoundZoneService.IsSoundZoneSupported(this); }
		}
		protected override IDbObject EmptyDbRef()
		{
			return DbOpsNotifier.EmptyObjRef;
		}

		public override Enum Image { get { return OpsImages.Notifier; } }

		[Galmeria.Reflection.Property(Text = "Привязка к БД", Category = CommonCategories.None)]
		[PropertyOrder(101)]
		[TypeConverter(typeof(DbIdConverter))]
		[Galmeria.Reflection.PropPageButton(Icon = Galmeria.Data.Images.AbonentToDbId, Text = "Привязка к БД", HandlerType = typeof(OpsDeviceDbIdChangerButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof(UITypeEditor))]
		public override int DbIdPrp
		{
			get { return this.DbId; }
			// Rebinding to another database record changes the levels and geometry data, so the
			// zone is redrawn with the flag set to true.
			set
			{
				this.DbId = value;
				OpsModule.NotifierSoundZoneService.DrawSoundZone(this, true);
			}
		}

		[Property(ReadOnly = true, Visible = false)]
		public bool IsSoundNotifier => this.Db.IsSoundNotifier;

		/// <summary>
		/// количество оповещателей в точке
		/// </summary>
		[UgoProperty]
		[PropertyOrder(205)]
		[Galmeria.Reflection.Property(Text = "Количеcтво оповещателей в точке, N", Category = "2. Оповещение")]
		[CAE.SpecField(Text = "N, число оповещателей в точке")]
		public int NotifiersCount
		{
			// A stored value of zero or less reads as 1, which keeps Log10 in SoundSum and
			// SoundMax above zero. The setter stores the raw value but pushes the clamped one to
			// SpecCount: setting 0 stores 0 and gives SpecCount 1.
			get { return this._notifiersCount > 0 ? this._notifiersCount : 1; }
			set
			{
				this._notifiersCount = value;
				this.SpecCount = NotifiersCount;
			}
		}

		/// <summary>
		/// Count used by the multiple-mark interface; it equals NotifiersCount, so it is at least
		/// 1.
		/// </summary>
		public int ObjectsCount => NotifiersCount;

		public Dictionary<string, Dictionary<int, object>> MarkData => _markData.Value;

		public Dictionary<int, object> ResultMarkData => _resultMarkData.Value;

		private readonly ClearableEmpty<Dictionary<string, Dictionary<int, object>>> _markData = new ClearableEmpty<Dictionary<string, Dictionary<int, object>>>();

		private readonly ClearableEmpty<Dictionary<int, object>> _resultMarkData = new ClearableEmpty<Dictionary<int, object>>();

		private int _notifiersCount = 1;

		/// <summary>
		/// Stored per-speaker power as set by the user. Zero or less means the Power getter uses
		/// the database power instead.
		/// </summary>
		[UgoProperty]
		public double PowerSerialize { get; set; }

		[Galmeria.Reflection.Property(Text = "IsPowerSPL", Category = "2. Оповещение", Visible = false)]
		public bool IsPowerSPL
		{
			get
			{
				// True only for Voice notifiers. It drives the filters on Power and SoundSum and
				// matches the Voice branch of SoundMax.
				if (this.Db.NotifierType == OpsNotifierTypeEnum.Voice)
					return true;
				return false;
			}
		}

		/// <summary>
		/// выставленная мощность одного извещателя
		/// </summary>
		[Galmeria.Reflection.Property(Text = "Pуст, Установленная мощность, Вт", Category = "2. Оповещение", Description = "Выставленная мощность одного извещателя, Вт")]
		[PropertyOrder(206)]
		[Galmeria.Reflection.NoteField(Text = "Pуст, Установленная мощность, Вт")]
		[DynamicPropertyFilter(nameof(IsPowerSPL), "True", "Да")]
		[Galmeria.CAE.SpecField(Text = "Pуст, Установленная мощность, Вт")]
		public double Power
		{
			// With a database record, a non-positive stored value returns Db.Power. A stored value
			// outside [Db.MinPower, Db.Power] is written back as Db.Power before being returned.
			// Example with Power 10 and MinPower 1: stored 15 or 0.5 becomes 10, and stored 4
			// stays 4. Without a record, the stored value is returned unchanged.
			get
			{
				if (this.Db != null)
				{
					if (this.PowerSerialize <= 0)
						return this.Db.Power;

					if (this.PowerSerialize > this.Db.Power || this.PowerSerialize < this.Db.MinPower)
						this.PowerSerialize = this.Db.Power;
				}
				return this.PowerSerialize;

			}
			set { this.PowerSerialize = value; }
		}

		/// <summary>
		/// суммарный уровень звука динамиков, дБ
		/// </summary>
		[Galmeria.Reflection.Property(Text = "SPL(1Вт/м, N.дин), Суммарный уровень звука динамиков, дБ", Category = "2. Оповещение", Description = "Суммарный уровень звука динамиков, SPL(1Вт/м, N.дин)", ReadOnly = true)]
		[PropertyOrder(208)]
		[DynamicPropertyFilter(nameof(IsSoundNotifier), "True", "Да")]
		[DynamicPropertyFilter(nameof(IsPowerSPL), "True", "Да")]
		[Galmeria.CAE.SpecField(Text = "SPL(1Вт/м, N.дин)")]
		public Double SoundSum => Math.Round(10 * Math.Log10(NotifiersCount) + this.Db.SoundLevel, 2);

		/// <summary>
		/// уровень звука динамиков, в точке установки, дБ
		/// </summary>
		[PropertyOrder(209)]
		[Galmeria.CAE.SpecField(Text = "SPL(max)")]
		[DynamicPropertyFilter(nameof(IsSoundNotifier), "True", "Да")]
		[Galmeria.Reflection.Property(Text = "SPL(max), Максимальный уровень звука динамиков, дБ", Category = "2. Оповещение", Description = "Уровень звука динамиков, в точке установки, дБ", ReadOnly = true)]
		public double SoundMax
		{
			// Voice notifiers add 10·log10(Power) on top of SoundSum, so N is counted once through
			// SoundSum. Example: Power 4 and SoundSum 93.01 gives 6.02 + 93.01 = 99.03. Other
			// types add 10·log10(N) to Db.MaxSoundLevel.
			get
			{
				if (this.Db.NotifierType == OpsNotifierTypeEnum.Voice)
					return Math.Round(10 * Math.Log10(Power) + SoundSum, 2);
				return Math.Round(10 * Math.Log10(NotifiersCount) + this.Db.MaxSoundLevel, 2);
			}
		}

		[CAE.SpecField(Text = "SPL(3м)")]
		[PropertyOrder(210)]
		/// <summary>
		/// уровень звука динамиков на 3м, дБ
		/// </summary>
		[DynamicPropertyFilter(nameof(IsSoundNotifier), "True", "Да")]
		[Galmeria.Reflection.Property(Text = "SPL(3м), Уровень звука динамиков на 3м, дБ", Category = "2. Оповещение", Description = "Выставленная мощность извещателей в точке, Вт", ReadOnly = true)]
		public double Sound3m => Math.Round(SoundMax - 20 * Math.Log10(3), 2);

		/// <summary>
		/// длина L-отрезка, м
		/// </summary>

		[Galmeria.Reflection.Property(Text = "L, Длина L-отрезка, м", Category = "2. Оповещение", Description = "L, Длина L-отрезка, м", ReadOnly = true)]
		[PropertyOrder(211)]
		[DynamicPropertyFilter(nameof(IsSoundNotifier), "True", "Да")]
		[CAE.SpecField(Text = "L, Длина L-отрезка, м")]
		public double LSegmentLength
		{
			// Scales the planar supporting vector by AcadUnitSize/1000 and replaces Z with
			// MountingHeight minus ListenHeight, then takes the 3D length. Results below 1 return
			// 1, so SoundL never rises above SoundMax. Example: vector (3000, 4000) with
			// AcadUnitSize 1 and height 2.5 gives (3, 4, 1) and a length of 5.10.
			get
			{
				var sv = this.SupportingVector;
				sv *= AcadUnitSize / 1000.0;
				sv.Z = MountingHeight - ListenHeight;
				var result = sv.Length();
				if (result < 1)
					return 1;
				return Math.Round(result, 2);
			}
		}

		/// <summary>
		/// суммарный уровень звука динамиков, в контрольной точке, дБ
		/// </summary>
		[DynamicPropertyFilter(nameof(IsSoundNotifier), "True", "Да")]
		[Galmeria.Reflection.Property(Text = "SPL(L), Уровень звука динамиков в контрольной точке, дБ", Category = "2. Оповещение", Description = "Выставленная мощность извещателей в точке, Вт", ReadOnly = true)]
		[CAE.SpecField(Text = "SPL(L)")]
		[PropertyOrder(212)]
		public double SoundL => Math.Round(SoundMax - 20 * Math.Log10(LSegmentLength), 2);

		/// <summary>
		/// Ureal - напряжение на оповещателе с учетом падения напряжения, В
		/// </summary>
		public double Ureal
		{
			// Read by SoundLossU and shown in UValuesPrp; the default is 21 from _ureal.
			get => this._ureal;
			set => this._ureal = value;
		}

		/// <summary>
		/// Unorm - номинальное напряжение сети
		/// </summary>
		public double Unorm
		{
			// Divisor in SoundLossU; the default is 24 from _unorm.
			get => this._unorm;
			set => this._unorm = value;
		}

		private double _ureal = 21;
		private double _unorm = 24;

		[CAE.SpecField(Text = "Uл/Uном")]
		[DynamicPropertyFilter(nameof(IsSoundNotifier), "True", "Да")]
		[Galmeria.Reflection.Property(Text = "Uл/Uном, Падение напряжения на оповещателе, В", Category = "2. Оповещение", Description = "Uл - напряжение на оповещателе с учетом падения напряжения, В\nUном - номинальное напряжение сети", ReadOnly = true)]
		[DynamicPropertyFilter(nameof(ShowVoltageLoss), "True")]
		[PropertyOrder(213)]
		public string UValuesPrp => $"{Ureal}/{Unorm}";

		/// <summary>
		/// Instance wrapper over the static flag, so DynamicPropertyFilter can reference it by
		/// property name.
		/// </summary>
		[Property(ReadOnly = true, Visible = false)]
		public bool ShowVoltageLoss => CalcVoltageLoss;

		[CAE.SpecField(Text = "SPL(U)")]
		[PropertyOrder(214)]
		[DynamicPropertyFilter(nameof(IsSoundNotifier), "True", "Да")]
		[DynamicPropertyFilter(nameof(ShowVoltageLoss), "True")]
		[Galmeria.Reflection.Property(Text = "SPL(U), Потеря уровня звука при падении напряжения на линии, дБ", Category = "2. Оповещение", Description = "Потеря уровня звука при падении напряжения на линии, SPL(U), дБ", ReadOnly = true)]
		/// <summary>
		/// потеря уровня звука при падении напряжения на линии, дБ
		/// </summary>
		public double SoundLossU
		{
			// A non-positive voltage returns 0 so Log10 never gets a non-positive argument. The
			// result is negative when Ureal is below Unorm. With the defaults, 20·log10(21/24) =
			// −1.16.
			get
			{
				if (Ureal <= 0 || Unorm <= 0)
					return 0;
				return Math.Round((20 * Math.Log10(Ureal / Unorm)), 2);
			}
		}

		/// <summary>
		/// итоговый уровень шума в контрольной точке, дБ
		/// </summary>
		[DynamicPropertyFilter(nameof(IsSoundNotifier), "True", "Да")]
		[PropertyOrder(215)]
		[CAE.SpecField(Text = "SPL. Итог.")]
		[Galmeria.Reflection.Property(Text = "SPL, Итоговый уровень шума в контрольной точке, дБ", Category = "2. Оповещение", Description = "Потеря уровня звука при падении напряжения на линии, SPL(U), дБ", ReadOnly = true)]

		public double SoundLevel
		{
			// With CalcVoltageLoss set, the negative loss is added. Example: 84.88 + (−1.16) =
			// 83.72.
			get
			{
				if (CalcVoltageLoss)
					return Math.Round(SoundL + SoundLossU, 2);
				
				return SoundL;
			}
		}

		#region Overrides of AcadDevice

		/// <summary>
		/// Outputs default to NO_TYPE, null and NO_LINE. Legend, Panels and any unlisted type
		/// return false with those defaults. Specification gives a one-line note with the label;
		/// Topology gives a two-line note with the label and mounting height.
		/// </summary>
		public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
		{
			noteType = CadNoteTypeList.NO_TYPE;
			strData = null;
			arrowType = AcadNoteLineArrow.NO_LINE;

			switch (type)
			{
				case NoteTypeEnum.Legend:
				case NoteTypeEnum.Panels:
					return false;
				case NoteTypeEnum.Specification:
					noteType = CadNoteTypeList.UP_LINE_TYPE;
					strData = new[] { this.Label };
					return true;
				case NoteTypeEnum.Topology:
					noteType = CadNoteTypeList.DBL_TYPE;
					strData = new[] { this.Label, this.MountingHeight.ToString() };
					return true;
			}
			return false;
		}

		public override bool IsDictate => false;

		#endregion

		/// <summary>
		/// X координата опорного вектора УГО
		/// </summary>
		[UgoProperty]
		public double SupportingVectorX { get; set; }
		/// <summary>
		/// Y координата опорного вектора УГО
		/// </summary>
		[UgoProperty]
		public double SupportingVectorY { get; set; }
		/// <summary>
		/// Offset from Position in drawing units with Z fixed at 0. SelectSupportingPoint writes
		/// it, and LSegmentLength measures it.
		/// </summary>
		public Acad.Point3d SupportingVector => new Acad.Point3d(this.SupportingVectorX, this.SupportingVectorY, 0);

		/// <summary>
		/// Static field shared by all notifiers and subtracted from MountingHeight when building
		/// the Z of the L-segment.
		/// </summary>
		public static double ListenHeight = 1.5;

		/// <summary>
		/// Set to true when the user picks a point through the menu.
		/// </summary>
		[Galmeria.Reflection.Property(Text = "Ручная привязка опорного отрезка", Category = "2. Оповещение")]
		[PropertyOrder(201)]
		[DynamicPropertyFilter(nameof(ShowSoundZonePrp), "True")]
		[UgoProperty]
		public bool IsUserSupportingVector { get; set; }

		#region Property markups
		/// <summary>
		/// номер ППК, на котором прибор появится в спецификации
		/// </summary>
		[Markable("Номер ППК")]
		public string MarkControlDevice
		{
			// Walks up the master-slot chain. A direct control device gives its number. A
			// controller is looked through one more level. A short-circuit protection device hands
			// off to its own MarkControlDevice. Anything else, or no control device found, gives
			// "X".
			get
			{
				OpsControlDevice res = null;
				var mstrNode = this.GetNodeOfMasterSlot(this);
				if (mstrNode is OpsControlDevice)
					res = mstrNode as OpsControlDevice;
				else
					if (mstrNode is OpsController)
				{
					res = this.GetNodeOfMasterSlot(mstrNode) as OpsControlDevice;
				}
				else
					if (mstrNode is OpsShortCircuitProtectionDevice)
					return (mstrNode as OpsShortCircuitProtectionDevice).MarkControlDevice;

				return res == null ? "X" : res.ControlDeviceNumber;
			}
		}

		/// <summary>
		/// номер СУ, на котором прибор появится в спецификации
		/// </summary>
		[Markable("Номер СУ")]
		public string MarkControllerDevice => this.GetMarkOfControlDevice();

		/// <summary>
		/// номер шлейфа
		/// </summary>
		[Markable("Номер шлейфа")]
		public string MarkSlaveTrainNumber => this.GetSlaveTrainNumber();

		/// <summary>
		/// порядковый номер в шлейфе
		/// </summary>
		[Markable("Порядковый номер в шлейфе")]
		public string MarkTrainNumber => TrainNumberForMarkingStr;

		public override string Category => "Оповещатели";

		/// <summary>
		/// Picks the mark variant key from the notifier type, using the two constants above.
		/// </summary>
		public string MarkVariantId
		{
			get
			{
				if (Db.NotifierType == OpsNotifierTypeEnum.Pointer)
					return POINTER;
				return NORMAL;
			}
		}
		#endregion

		#region Overrides of OpsDevice

		/// <summary>
		/// Mounting height sets the Z of the L-segment, so the zone is redrawn after the base
		/// handling.
		/// </summary>
		protected override void OnMountingHeightChanged()
		{
			base.OnMountingHeightChanged();
			OpsModule.NotifierSoundZoneService.DrawSoundZone(this, false);
		}

		#endregion

        #region Overrides of ItemBase

        public override bool IsCanAddToObj => false;

        public override bool IsCanReplaceObj => true;

        #endregion
    }

	/// <summary>
	/// Supplies the property-grid buttons for notifiers, named on OpsNotifier through
	/// PropertyGridMenuProvider.
	/// </summary>
	public class OpsNotifierMenu : IPropertyGridMenuProvider
	{
		#region Implementation of IPropertyGridMenuProvider

		/// <summary>
		/// Only the first selected object is checked. The list stays empty unless it is a notifier
		/// with DbId above zero and zone support; otherwise it holds the refresh and
		/// supporting-segment commands.
		/// </summary>
		public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
		{
			var result = new List<PropertyGridButtonCommandItem>();
			var notifier = objs[0] as OpsNotifier;
			if (notifier == null) return result;
			if (notifier.DbId <= 0) return result;
			if (!OpsModule.NotifierSoundZoneService.IsSoundZoneSupported(notifier)) return result;
			PropertyGridButtonCommandItem showSoundZoneCommand =
					new PropertyGridButtonCommandItem("Обновить отображение звуковой зоны", Galmeria.CAE.Images.ApplyChanges);
			showSoundZoneCommand.Click += this.UpdateSoundZoneView;
			result.Add(showSoundZoneCommand);

			var selectNotifierAxeCommand = new PropertyGridButtonCommandItem("Указать опорный отрезок", Galmeria.CAE.Images.EditSupportAxis);
			selectNotifierAxeCommand.Click += this.ChooseNotifierAxe;
			result.Add(selectNotifierAxeCommand);

			return result;
		}

		/// <summary>
		/// Redraws the zone of the first notifier among the event objects and does nothing if none
		/// is found.
		/// </summary>
		private void UpdateSoundZoneView(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg)
		{
			OpsNotifier notifier = null;
			foreach (var o in propertyGridButtonEventArg.Objects)
			{
				notifier = o as OpsNotifier;
				if (notifier != null) break;
			}

			if (notifier == null) return;
			OpsModule.NotifierSoundZoneService.DrawSoundZone(notifier, false);
		}

		/// <summary>
		/// Returns silently unless the grid sits in a StructureComposeForm. It sets ShowAgain,
		/// queues SelectSupportingPoint as the after-close action, then closes the form so the
		/// point prompt runs once the dialog is gone.
		/// </summary>
		private void ChooseNotifierAxe(object sender, PropertyGridButtonEventArg eventargs)
		{
			var pGridView = eventargs.PropertyGrid as Studio.WPF.PropertyGrid.PropertyGridView;
			if (pGridView == null || pGridView.ParentForm == null)
				return;
			var propGridDlg = pGridView.ParentForm as StructureComposeForm;
			if (propGridDlg == null)
				return;
			propGridDlg.ShowAgain = true;
			propGridDlg.OnAfterCloseAction = this.SelectSupportingPoint;
			propGridDlg.Close();
		}

		/// <summary>
		/// Does nothing for a non-notifier, when the current paper is not the notifier's paper, or
		/// when the point pick does not return sOK. The explicit redraw at the end covers a zone
		/// that was already visible, because the ShowSoundZone setter returns early when the value
		/// is unchanged.
		/// </summary>
		private void SelectSupportingPoint(object obj)
		{
			var notifier = obj as OpsNotifier;
			if (notifier == null) return;
			if (ToolwareModule.AcadServices.Database.getCurrentPaperId() != notifier.AcId.paperId) return;
			Point3d ptTo;
			if (ToolwareModule.AcadServices.Selection.selectUserPoint(notifier.Position, out ptTo, "Выберите точку") != ErrCode.sOK)
				return;
			// Stores the picked point relative to the notifier's position, as SupportingVector
			// expects.
			ptTo = ptTo - notifier.Position;

			notifier.SupportingVectorX = ptTo.X;
			notifier.SupportingVectorY = ptTo.Y;
			notifier.IsUserSupportingVector = true;
			notifier.ShowSoundZone = true;
			notifier.SaveMe();
			OpsModule.NotifierSoundZoneService.DrawSoundZone(notifier, false);

		}

		#endregion
	}

	/// <summary>
	/// Control device that heads a numbering chain. Notifiers find it through the master-slot chain
	/// for their MarkControlDevice.
	/// </summary>
	[CAE.SpecTable(Text = "ППК", Category = "Приборы приемно-контрольные")]
	[Galmeria.Acad.UgoType(5007, Text = "ППК", Version = OpsControlDevice.version)]
	public class OpsControlDevice : OpsDevice, IControlDevice, Galmeria.SCS.IBusDevice
	{
		/// <summary>
		/// Passed as Version to the UgoType attribute on the class.
		/// </summary>
		public const int version = 18;

		private string _controlDeviceNumber;

		/// <summary>
		/// ссылка на базу данных ППК
		/// </summary>
		[CAE.SpecField(Text = "Привязка к БД")]
		public DbOpsControlDevice Db => DbRef as DbOpsControlDevice;

		protected override IDbObject EmptyDbRef()
		{
			return DbOpsControlDevice.EmptyObjRef;
		}

		[Editor(typeof(DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverter))]
		[PropertyOrder(101)]
		[Galmeria.Reflection.Property(Text = "Привязка к БД", Category = CommonCategories.None)]
		[Galmeria.Reflection.PropPageButton(Icon = Galmeria.Data.Images.AbonentToDbId, Text = "Привязка к БД", HandlerType = typeof(OpsDeviceDbIdChangerButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		public override int DbIdPrp
		{
			get { return this.DbId; }
			// Unlike the notifier, rebinding only sets DbId and triggers no redraw.
			set { this.DbId = value; }
		}

		[UgoProperty]
		[Galmeria.Reflection.Property(Text = "Номер ППК", Category = "1. Характеристики")]
		/// <summary>
		/// номер ППК, отображается на плане
		/// </summary>
		[Markable("Номер ППК")]
		public string ControlDeviceNumber
		{
			// Returned as the ppk mark by notifiers whose master chain reaches this device.
			get { return this._controlDeviceNumber; }
			set { this._controlDeviceNumber = value; }
		}

		/// <summary>
		/// номер СУ, отображается на плане и в спецификации
		/// </summary>
		[Markable("Номер СУ")]
		public string MarkControllerDevice => this.GetMarkOfControlDevice();

		/// <summary>
		/// метка для вставки в спецификацию объедененного номера ППК и СУ
		/// </summary>
		[Markable("Номер ППК.Номер СУ")]
		public string MarkControlDeviceMarkControllerDevice
		{
			// Keeps the values that are not "X" and falls back to both when both are "X". The
			// Aggregate puts each later item in front, so the list [SU, PPK] yields "PPK.SU".
			// Examples: SU "2" and PPK "1" give "1.2"; only PPK "1" gives "1"; both "X" give
			// "X.X".
			get
			{
				var marks = new List<string>();
				if (MarkControllerDevice != "X")
					marks.Add(MarkControllerDevice);
				if (ControlDeviceNumber != "X")
					marks.Add(ControlDeviceNumber);
				if (marks.Count == 0)
				{
					marks.Add(MarkControllerDevice);
					marks.Add(ControlDeviceNumber);
				}

				return marks.Aggregate((workingSentence, next) => next + "." + workingSentence);
			}
		}

		/// <summary>
		/// признак того, что ППК начинает всегда новый цепочку отсчета номеров шлейфов
		/// </summary>
		public bool IsStartNewTrain => true;

        #region Overrides of AcadDevice

        /// <summary>
        /// Same note mapping as the notifier: only Specification and Topology produce note data.
        /// </summary>
        public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
        {
	        noteType = CadNoteTypeList.NO_TYPE;
	        strData = null;
	        arrowType = AcadNoteLineArrow.NO_LINE;

	        switch (type)
	        {
		        case NoteTypeEnum.Legend:
		        case NoteTypeEnum.Panels:
			        return false;
		        case NoteTypeEnum.Specification:
			        noteType = CadNoteTypeList.UP_LINE_TYPE;
			        strData = new[] {this.Label};
			        return true;
		        case NoteTypeEnum.Topology:
			        noteType = CadNoteTypeList.DBL_TYPE;
			        strData = new[] { this.Label, this.MountingHeight.ToString() };
			        return true;
	        }
	        return false;
        }

        #endregion

        #region Overrides of AcadDevice

        public override Enum Image => OpsImages.ControlDevice;

        /// <summary>
        /// Marks this device as a master, so other devices can sit in its slots.
        /// </summary>
        public override bool IsMasterDevice => true;

        #endregion

        #region Overrides of OpsDevice

        /// <summary>
        /// Label, database name and mounting height come first, then MakeSlotSocketTooltips appends
        /// the slot and socket lines to the same builder.
        /// </summary>
        public override string GetTooltipString()
		{
			var tooltip = new System.Text.StringBuilder();
			tooltip.Append(this.Label + "\n");
			tooltip.Append("БД: " + this.Db.DbName + "\n");
			tooltip.Append("H = " + this.MountingHeight + "м.\n");
			
			this.MakeSlotSocketTooltips(tooltip);
			return tooltip.ToString();
		}
		#endregion

		#region Overrides of AcadObject

		public override string Category => "ППК";

		#endregion

        #region Overrides of ItemBase

        public override bool IsCanAddToObj => false;

        public override bool IsCanReplaceObj => true;

		#endregion

		#region Implementation of IAcadObjectContextMenuCommandProvider

		/// <summary>Добаление специфических команд.</summary>
		public override void AppendMnuCommands(ContextMnuCommandType menuType)
		{
			base.AppendMnuCommands(menuType);
			if (menuType !=ContextMnuCommandType.COMMON)
				return;
			OpsEquipOrderMnuCommand.AppendChooseEquipCommands();
		}

        #endregion

		/// <summary>
		/// Explicit interface implementation that gives the bus interface the untyped base Db,
		/// separate from the typed Db property above.
		/// </summary>
		IDbObject Galmeria.SCS.IBusDevice.Db => base.Db;
    }
}
