/*
 * Vertical height-change segment of a cable route, registered as UGO type 2016 at version 7 and
 * marked as a specification root. Cable bookkeeping, such as user cables, canal volumes and
 * spaces, route cables and grooming, is delegated to a WireSegmentsContainer. The constructor
 * creates that container with this trace as its owner. RecalcHeight recomputes heights in the base
 * class and then writes the low height into the drawing object's 3D center; Regen3D runs it before
 * regenerating. The class also answers tooltip, note, room-slave, report and property-page
 * requests, the last through a canal wrapper built on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Media;

using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using Galmeria.Studio;

namespace Galmeria.SCS
{
	/// <summary>
	/// Canal segment of route
	/// </summary>
	[UgoType(2016, Version = 7, Text = "Трасса: " + TabName)]
	[Serializable()]
	[SpecTableRoot]
	[NoteTable(Text = "Трасса: " + TabName)]
    public class ScsVericalTrace : AcadVerticalTrace, IRoomSlave, IPortSlave, IPortMasterSlave, IPortArchitecture, IDbSpecificationObject, IDbIdProvider, IScsWireTraceSegment, ICustomPropetyPage, IPropertyGridImageProvider, I3DRecalcHeightObject
	{
		/// <summary>
		/// Used in attribute texts as well as for the default title, so it has to remain a
		/// compile-time constant.
		/// </summary>
		private const string TabName = "Перепад высот";

		/// <summary>
		/// Describe class cople stored into ulo file
		/// </summary>
		public new const int version = 7;

		#region Fields

		private double _specCount = 1;

        /// <summary>
        /// Holder for the segment container. The constructor assigns the real container, so
        /// WireSegmentContainer returns a container from construction onward.
        /// </summary>
        private ClearableEmptyWithoutDefCtor<WireSegmentsContainer> _wireSegmentContainer = new ClearableEmptyWithoutDefCtor<WireSegmentsContainer>(null);

        #endregion

        #region Constructors

        public ScsVericalTrace()
			: base()
		{
			TitleName = TabName;
			_isSlave = true;
            _wireSegmentContainer.Value = new WireSegmentsContainer(this);
        }

		public override void Attach(IWsWoWrapper wo)
		{
			base.Attach(wo);
			// After the base attach, Position is copied from the wrapper's center so that the
			// trace sits at the drawing object.
			Position = wo.Center;
		}

		/// <summary>
		/// Builds a multi-line tooltip in this order: heading, canal name when the canal is an
		/// ScsCanal, cable marks if there are any, one line per fitting child, then the low and
		/// high marks. With no canal, cables or fittings, it gives the heading followed by the two
		/// height lines.
		/// </summary>
		public override string GetTooltipString()
		{
			var ret = "Перепад высот\n";
			var canal = TraceCanal as ScsCanal;
			if (canal != null)
			{
				ret += "Канал: " + TraceCanal.DbCanalName;
			}

			string cableMarks = WireSegmentContainer.CableTooltip;
			if (!string.IsNullOrEmpty(cableMarks))
			{
				ret += "\n" + cableMarks;
			}

			foreach (AcadDbData fitting in FittingsInTrace)
			{
				ret += "\n" + fitting.TitleName;
			}

			ret += "\nНижняя отметка: " + LowHeight;
			ret += "\nВерхняя отметка: " + UpHeight;

			return ret;
		}

		#endregion

		#region Height
		/// <summary>
		/// The mounting height is the lower end of the vertical run, read as DownHeight through
		/// ITraceVertical.
		/// </summary>
		public double MountingHeight
		{
			get { return ((ITraceVertical)this).DownHeight; }
		}

		/// <summary>
		/// Recomputes heights in the base class with an empty height list and both flags set to
		/// true. It then opens the drawing object by AcId and moves its 3D center to Position, with
		/// Z equal to LowHeight * 1000 / AcadUnitSize; for example, LowHeight 2.5 with AcadUnitSize
		/// 1 gives Z = 2500. The using block disposes the wrapper even if writing fails.
		/// </summary>
		public void RecalcHeight()
		{
			base.RecalcHeight(new List<double>(), true, true);

            using (var wsWo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wsWo.workWith(AcId);
                wsWo.Open();
                wsWo.Center3D = new Point3d(Position.X, Position.Y, LowHeight * 1000 / AcadUnitSize);
                wsWo.Close();
            }
		}

		public override void Regen3D()
		{
			// Heights are recalculated first so that the regenerated 3D geometry uses the current
			// low height.
			RecalcHeight();
			base.Regen3D();
		}
		#endregion

		#region UgoObject members

		protected override AcadTraceVirtual CreateVirtualTraceSegment()
		{
			return new ScsTraceSegment();
		}

		/// <summary>
		/// If it need to draw segments on plan with trace up-down
		/// </summary>
		public override bool Show2DUgo
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Children that implement IFittingDataObject, typed as AcadDbData; the tooltip adds one
		/// line for each.
		/// </summary>
		private List<AcadDbData> FittingsInTrace
		{
			get { return GetChildren<AcadDbData>(typeof(IFittingDataObject)); }
		}

		/// <summary>
		/// Uses the layer configured for ScsTrace rather than for this class. If no layer is
		/// configured, the object's current layer is left unchanged.
		/// </summary>
		protected override void SetDefaultObjectLayer()
		{
			AcadSystemLayer layer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsTrace).Name);
			if (layer == null)
				return;
			ToolwareModule.LayerService.SetObjectLayer(this, layer);
		}

		protected override string ContentNameDefault
		{
			get
			{
				return "Вертикальная трасса";
			}
		}

		#endregion

		#region IPropertyGridImageProvider Members

		/// <summary>
		/// Shows the canal's database bitmap at the canal's height, or null when the trace has no
		/// ScsCanal child.
		/// </summary>
		ImageSource IPropertyGridImageProvider.PropertyGridImage
		{
			get
			{
				var canal = GetChild<ScsCanal>(typeof(ScsCanal));
				if (canal == null)
					return null;
				return canal.Db.GetBitmapOnLevel(canal.Height, false);
			}
		}

		string IPropertyGridImageProvider.PropertyGridImagePath
		{
			get
			{
				return string.Empty;
			}
		}

		public event EventHandler PropertyGridImageChanged;

		private void InvokePropertyGridImageChanged()
		{
			if (PropertyGridImageChanged != null)
				PropertyGridImageChanged(this, EventArgs.Empty);
		}

		#endregion

		#region Custom Note

		/// <summary>
		/// The outputs are preset to empty values (NO_TYPE, null data, arrow -1), so every false
		/// return leaves them defined. Designation and name notes are refused. The net-name note
		/// shows the canal name above a line with no arrow. The segments-container note uses the
		/// same style without text data. Global designation is accepted with the preset outputs.
		/// Both canal-based cases fall through to false when there is no canal.
		/// </summary>
		public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
		{
			noteType = CadNoteTypeList.NO_TYPE;
			strData = null;
			arrowType = (AcadNoteLineArrow)(-1);
			switch (type)
			{
				case NoteTypeEnum.IdReferenceDesignation:
				case NoteTypeEnum.IdTitleName:
				case NoteTypeEnum.IdWholeName:
				case NoteTypeEnum.IdDbName:
					return false;
				case NoteTypeEnum.NgNetName:
					if (TraceCanal != null)
					{
						noteType = CadNoteTypeList.UP_LINE_TYPE;
						strData = new string[1] { TraceCanal.DbCanalName };
						arrowType = AcadNoteLineArrow.NO_LINE;
						return true;
					}
					break;
				case NoteTypeEnum.NgSegmentsContainer:
					if (TraceCanal != null)
					{
						noteType = CadNoteTypeList.UP_LINE_TYPE;
						arrowType = AcadNoteLineArrow.NO_LINE;
						return true;
					}
					break;
				case NoteTypeEnum.IdGlobalDesignation:
					return true;
			}
			return false;
		}
		#endregion

		#region IAcadImageProvider Members

		/// <summary>
		/// Get enummerator containing images for object.
		/// Used in object tooltip and ugo items
		/// </summary>
		public override Enum Image
		{
			get
			{
				return ObjectLib.WireCommon.Images.Trace;
			}
		}
		#endregion

		#region IRoomSlave Members

		/// <summary>
		/// Room-slave members return fixed values: no category, a room index of -1 whose setter
		/// ignores input, and the title used for both slave names.
		/// </summary>
		public string Category
		{
			get { return null; }
		}

		public int RoomIndex
		{
			get { return -1; }
			set { }
		}

		public string SlaveName
		{
			get { return TitleName; }
		}

		public string SlaveDbName
		{
			get { return TitleName; }
		}

		public object SlaveOwner
		{
			get { return this; }
		}

		#endregion

		public override CwColor TextColor
		{
			get { return CwColors.Black; }
		}

		#region Report

		/// <summary>
		/// Builds a fresh list on every read, filled with this trace's fitting data by
		/// DbFittingDbDataGetter.
		/// </summary>
		public virtual List<IDbSpecificationObject> ChildReportObjects
		{
			get
			{
				var ret = new List<IDbSpecificationObject>();
				DbFittingDbDataGetter.AddFiitingData(this, ret);
				return ret;
			}
		}

		public double SpecCount
		{
			get { return _specCount; }
			set { _specCount = value; }
		}

		/// <summary>
		/// The trace is always counted in specifications, and assignments to this property are
		/// ignored.
		/// </summary>
		public bool IsSpec
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		#endregion

		/// <summary>
		/// No database id: reading gives -1 and writes are ignored.
		/// </summary>
		int IDbIdProvider.DbId
		{
			get { return -1; }
			set { }
		}

		#region NS

		[NoteField(Text = "Кабели")]
		public WireSegmentsContainer WireSegmentContainer
		{
            get { return _wireSegmentContainer.Value; }
		}


		/// <summary>
		/// The collection properties forward to the container's lists so that UGO storage can read
		/// and write them.
		/// </summary>
		[UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCustomUserCable))]
		public List<ScsCustomUserCable> UserCables
		{
			get { return WireSegmentContainer.UserCables; }
		}

		[UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCanalVolume))]
		public List<ScsCanalVolume> CanalVolumes
		{
			get { return WireSegmentContainer.CanalVolumes; }
		}

		[UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCanalSpace))]
		public List<ScsCanalSpace> CanalSpaces
		{
			get { return WireSegmentContainer.CanalSpaces; }
		}

		[UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsSegmentCable))]
		public List<ScsSegmentCable> RouteCables
		{
			get { return WireSegmentContainer.RouteCables; }
		}


		#endregion
		#region Methods

		public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType)
		{
			WireSegmentContainer.Reset(appType, conType);
		}

		public void Clear(ApplicationTypeEnum appType, CableTypeEnum conType)
		{
			WireSegmentContainer.Clear(appType, conType);
		}

		public bool Clear()
		{
			return WireSegmentContainer.Clear();
		}


		public ScsSegmentCable AppendCable(ApplicationTypeEnum appType, CableTypeEnum conType, int segId, GlobalId masterId, GlobalId outId, IDbCable cable, int cableCount)
		{
			return WireSegmentContainer.AppendCable(appType, conType, segId, masterId, outId, cable, cableCount);
		}

		public void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
		}

		/// <summary>
		/// Stamps this trace's AcId onto the found cable's SegId before returning it. A null result
		/// from the container is returned unchanged.
		/// </summary>
		public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			var cable = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
			if (cable != null)
			{
				cable.SegId = AcId;
			}
			return cable;
		}

		public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
		{
			WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
		}

		//получить информацию о зачистке
		//можно использовать только перед чтением в таблицы
		public GroomingItem DoGrooming()
		{
			return WireSegmentContainer.DoGrooming();
		}

		//получить информацию о зачистке
		public List<GroomingCableGroup> GetGroomingCableGroups()
		{
			return WireSegmentContainer.GetGroomingCableGroups();
		}

		[UgoProperty]
		public ScsCableVolumeAttachment CableVolumeAttachment
		{
			get { return WireSegmentContainer.CableVolumeAttachment; }
			set { WireSegmentContainer.CableVolumeAttachment = value; }
		}

		#endregion

		#region Get objects using this segment

		public ScsCanal Canal { get { return WireSegmentContainer.Canal; } }

		/// <summary>
		/// Returns an empty list when there is no canal; otherwise returns the canal's
		/// ElGroupSegment children.
		/// </summary>
		[SpecField(Text = "Список групп")]
		public List<ElGroupSegment> GroupSegments
		{
			get
			{
				if (Canal == null)
					return new List<ElGroupSegment>();

				return Canal.GetChildren<ElGroupSegment>(typeof(ElGroupSegment));
			}
		}
		#endregion


        #region WithAPP

        /// <summary>
        /// Cached wrapper, built on the first KnsWrapper read from this trace, its canal cast to
        /// ScsCanal (possibly null) and the tab name.
        /// </summary>
        private ClearableSetNull<ScsCanalTraceWrapper<ScsVericalTrace>> _knsWrapper = new ClearableSetNull<ScsCanalTraceWrapper<ScsVericalTrace>>(null);

		[SubProperty]
		public ScsCanalTraceWrapper<ScsVericalTrace> KnsWrapper
		{
			get
			{
				if (_knsWrapper.Value == null)
				{
					_knsWrapper.Value = new ScsCanalTraceWrapper<ScsVericalTrace>(this, TraceCanal as ScsCanal, TabName);
				}
				return _knsWrapper.Value;
			}
		}

		#endregion

		void ICustomPropetyPage.BeforShowPropPage()
		{
		}

		void ICustomPropetyPage.AfterShowPropPage()
		{
		}

		/// <summary>
		/// The property-page form is handed to the wrapper, and showing the page is delegated to
		/// it. IsOwnPropertyPage returns true, meaning this trace supplies its own page, and
		/// DoAction returns false.
		/// </summary>
		void ICustomPropetyPage.SetForm(Form form)
		{
			KnsWrapper.StructureComposeForm = form;
		}

		bool ICustomPropetyPage.DoAction()
		{
			return false;
		}

		bool ICustomPropetyPage.IsOwnPropertyPage()
		{
			return true;
		}

		void ICustomPropetyPage.ShowProprtyPage()
		{
			KnsWrapper.ShowProprtyPage();
		}
	}
}
