/*
 * ScsTraceCutNote is a cross-section callout for a trace, drawn as a complex and linked to a
 * ScsTrace through an AcadObjectRef. Generate rebuilds the graphics from a static block file and
 * block name, falling back to a circle, then writes the section number into the text elements. The
 * Number and Scale setters flag a change only between BeginEdit and EndEdit. Refresh then
 * regenerates the graphics and passes the note to TraceCutService. Notes sort by Number.
 */
namespace Galmeria.SCS {
	using System;
	using System.Windows.Media;
	using Galmeria.Acad;
	using Galmeria.Studio.Forms;
	using Galmeria.Reflection;
	using CaeModule = Galmeria.CAE.CaeModule;
	using CadTool = Acad.ToolwareModule;
	using Galmeria.CAE;

	/// <summary>
	/// Выноска сечения трассы
	/// </summary>
	[UgoType(2091, Text = "Выноска сечения", Version = version, IsVisibleInUgoEditor = false)]
	public class ScsTraceCutNote : AcadComplex, IPropertyGridImageProvider, IComparable<ScsTraceCutNote>, IObjectContextMnuCommandProvider, IRefreshableObject, ISchemaObject {
		public const int version = 5;

		private AcadObjectRef _traceRef;

		public ScsTraceCutNote()
			: base() {
			// The reference is created with this note as its owner, so Trace can be read before
			// any trace is linked; it then yields null.
			_traceRef = new AcadObjectRef(this);
			TitleName = "Сечение: ";
		}

		/// <summary>
		/// These static block settings are shared by every note, stay empty until assigned, and are
		/// read by Generate.
		/// </summary>
		private static string _blockFileName = String.Empty;

		/// <summary>
		///  Имя файла блока
		/// </summary>
		public static string BlockFileName {
			get { return _blockFileName; }
			set { _blockFileName = value; }
		}
		
		private static string _blockName = String.Empty;

		/// <summary>
		/// Имя блока в файле блоков
		/// </summary>
		public static string BlockName {
			get { return _blockName; }
			set { _blockName = value; }
		}

		protected override void SetDefaultObjectLayer() {
			// SetLayer such as Attribute Layer
			var curLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(AcadAttributeNote).Name);
			if (curLayer == null) {
				 return;
			}
			CadTool.LayerService.SetObjectLayer(this, curLayer);
		}

		/// <summary>
		/// Adds a rotation submenu with three fixed command ids, then the section command under a
		/// freshly allocated index. The handler for that command is registered only when none is
		/// registered yet, so building the menu again does not add a second one.
		/// </summary>
		public override void GetContextMenu() {		// сформировать контекстное меню
			var cmdService = CadTool.AcadServices.Commands;
			cmdService.objCMenu_StartPopupMenu("Повернуть");
			cmdService.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_Z", "Комплекс: Вокруг оси Z", 40018, false);
			cmdService.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_X", "Комплекс: Вокруг оси X", 40019, false);
			cmdService.objCMenu_AddMenuItem("CW_COMPLEX_ROTATE_Y", "Комплекс: Вокруг оси Y", 40020, false);
			cmdService.objCMenu_EndPopupMenu();

			int nCMenuIndex = CadTool.ObjContextMenuProvider.GetNewCmdIndex();
			cmdService.objCMenu_AddMenuItem("МАКЕ_TRACE_CUT_NOTE", "Установить сечение", nCMenuIndex, false);

			if (!CadTool.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN, "МАКЕ_TRACE_CUT_NOTE", null))
				CadTool.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("МАКЕ_TRACE_CUT_NOTE", ScsWireCommonModule.TraceCutService.OnMakeTraceCutNote));
		}

		/// <summary>
		/// The complex is moved to the origin while block entities are copied so they are placed
		/// relative to it, and the previous position is restored afterwards. If the block yields no
		/// entities, a circle of radius 100 with a Z normal stands in.
		/// </summary>
		public void Generate() {
			Clear();
			Point3d prevPos = ComplexPosition;
			ComplexPosition = new Point3d(0, 0, 0);
			ObjectId[] objList = CadTool.AcadServices.Ugo.copyBlockEntities(BlockFileName, BlockName);
			if (objList.Length == 0)
				addCircleToComplex(new Point3d(0, 0, 0), 100, new Point3d(0, 0, 1));
			else
				foreach (var objId in objList)
					addObjectToComplex(objId);
			RegenTextGraphics();
			ComplexPosition = prevPos;
			// The unit size must be positive before dividing. For example, PaperScale 100 with
			// AcadUnitSize 1 scales the view by 100.
			if (AcadUnitSize > 0)
				ScaleView(PaperScale / AcadUnitSize);
		}

		//"Номер" is text in exemplare of block
		public void RegenTextGraphics() {
			GlobalId guId;
			foreach (var curId in GetComplexObjList()) {
				guId.handle = CadTool.AcadServices.WoFactory.GetHandleById(curId);
				guId.paperId = AcId.paperId;
				if (CadTool.AcadServices.WoFactory.IsWiseObject(guId)) {
					var curText = Net.OpenObject(guId) as AcadTextElement;
					if (curText != null) {
						curText.Text = Number.ToString();
						curText.ScaleFactor = 1;
						curText.Save();
					}
				}
			}
		}
		/// <summary>
		/// Updates only the TitleName of the content objects and writes nothing back to the
		/// drawing.
		/// </summary>
		public void RegenTextGraphicsNotSave() {
			foreach (var curObj in ContentList) {
				curObj.TitleName = Number.ToString();
			}
		}

		#region  Properties
		[Property(Text = "Наименование сечения", Category = "Сечение", ReadOnly = true)]
		[PropertyOrder(1)]
		public string Label {
			// The number appears on both sides; for example, Number 3 gives "3-3".
			get { return String.Format("{0}-{1}", Number, Number); }
		}

		[UgoProperty]
		public int Number { get; set; }

		[PropertyOrder(2)]
		[Property(Text = "Номер сечения", Category = "Сечение")]
		public int NumberPrp {
			get { return Number; }
			// The title becomes, for example, "Сечение: 3-3", and the content titles follow. The
			// change is recorded for Refresh only while an edit session is open.
			set {
				Number = value;
				TitleName = "Сечение: " + Label;
				RegenTextGraphicsNotSave();
				if (_inRefresh)
					_modify = true;
			}
		}
		
		[Property(Text = "Номер трассы", Category = "Сечение", ReadOnly = true)]
		[PropertyOrder(3)]
		public string TraceName {
			get {
				var trace = Trace;
				return trace == null ? "" : trace.TraceName;
			}
		}


		double _scale = 10;
		/// <summary>
		/// Масштаб трассы 1/10 / 1/20-1/50
		/// </summary>
		[UgoProperty(DefValue = 10.0)]
		[Property(Text = "Масштаб 1:", Category = "Сечение")]
		[PropertyOrder(4)]
		public double Scale {
			get { return _scale; }
			// Values of 1 or less are ignored: 0.5 or 1 keep the current scale, while 20 is
			// accepted.
			set {
				if (value <= 1)
					return;
				_scale = value;
				if (_inRefresh)
					_modify = true;
			}
		}
		/// <summary>
		/// Обратный просмотр, по умолчанию false
		/// </summary>
		[UgoProperty(DefValue = false)]
		public bool ReverseDirection { get; set; }

		/// <summary>
		/// Обратный просмотр, по умолчанию false
		/// </summary>
		[PropertyOrder(4)]
		public bool ReverseDirectionPrp {
			get { return ReverseDirection; }
			// Setting the same value returns early, so the view is mirrored by Rotate only on an
			// actual toggle, and the grid image is refreshed after it.
			set {
				if (ReverseDirection == value)
					return;
				ReverseDirection = value;
				Rotate(new Point3d(-1, 0, 0));
				OnPropertyGridImageChanged();
			}
		}
		/// <summary>
		/// Ссылка на трассу к которой относится выноска
		/// </summary>
		[UgoProperty(PrpType = PropertyType.Conditional)]
		public AcadObjectRef TraceRef {
			get { return _traceRef; }
			set { _traceRef = value; }
		}
		#endregion

		/// <summary>
		/// Трасса которой принадлежит данная выноска
		/// </summary>
		public ScsTrace Trace {
			get { return TraceRef.RefObject as ScsTrace; }
		}

		#region IPropertyGridImageProvider Members

		ImageSource IPropertyGridImageProvider.PropertyGridImage {
			get {
				// The image depends on the linked trace and the viewing direction; it is null when
				// no trace is linked.
				return Trace != null ? Trace.TraceCutImage(ReverseDirection) : null;
			}
		}

		string IPropertyGridImageProvider.PropertyGridImagePath {
			get { return String.Empty; }
		}

		public event EventHandler PropertyGridImageChanged;

		private void InvokePropertyGridImageChanged() {
			if (PropertyGridImageChanged != null)
				PropertyGridImageChanged(this, EventArgs.Empty);
		}
		#endregion

		public override System.Enum Image {
			get {
				return ObjectLib.WireCommon.Images.CanalMountSystem;
			}
		}

		/// <summary>
		/// Orders notes by ascending Number.
		/// </summary>
		public int CompareTo(ScsTraceCutNote other) {
			return Number.CompareTo(other.Number);
		}
		/// <summary>
		/// The freeze item's caption depends on the current GripMode, and each menu item gets its
		/// own new command index.
		/// </summary>
		void IObjectContextMnuCommandProvider.AppendMnuCommands(ContextMnuCommandType menuType) {
			if (menuType == ContextMnuCommandType.COMMON) {
				int nCMenuIndex = CadTool.ObjContextMenuProvider.GetNewCmdIndex();
				var cmdService = CadTool.AcadServices.Commands;
				if (GripMode == ComplexGripMode.OWN_GRIPS)
					cmdService.objCMenu_AddMenuItem("CW_CHANGE_COMPLEX_GRIPS", "Заморозить", nCMenuIndex, false);
				else
					cmdService.objCMenu_AddMenuItem("CW_CHANGE_COMPLEX_GRIPS", "Разморозить", nCMenuIndex, false);

				int index2 = CadTool.ObjContextMenuProvider.GetNewCmdIndex();
				cmdService.objCMenu_AddMenuItem("CW_TRACE_CUT_NOTE_REVERSE", "Сменить направление взгляда", index2, false);
			}
		}

		#region IRefreshableObject Members

		/// <summary>
		/// Edit-session state: _inRefresh enables change tracking in the setters, and _modify
		/// records that a tracked change happened.
		/// </summary>
		bool _inRefresh;
		bool _modify;

		/// <summary>
		/// Clears _modify so only changes made in this session trigger Refresh.
		/// </summary>
		public void BeginEdit() {
			_inRefresh = true;
			_modify = false;
		}

		public void EndEdit() {
			_inRefresh = false;

		}

		/// <summary>
		/// Neither EndEdit nor Refresh clears _modify, so each Refresh after a modifying session
		/// regenerates the graphics again until the next BeginEdit.
		/// </summary>
		public void Refresh() {
			if (_modify) {
				Generate();
				ScsWireCommonModule.TraceCutService.UpdateCut(this);
			}
		}
		#endregion
	}
}
