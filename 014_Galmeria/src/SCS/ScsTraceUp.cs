/*
 * Models a vertical rise segment of a cable trace in a drawing. It keeps a cached plan position, a
 * cable container and a lazily built canal wrapper for its property page. Attach caches the
 * drawing object's center. Regen3D first recomputes heights and moves the object's 3D center to
 * the new low height, then lets the base class regenerate. Almost every cable member forwards to
 * the WireSegmentsContainer made in the constructor. Saving rebuilds the tooltip from the canal,
 * cables, fittings and heights.
 */
using System;
using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.CAE.Module;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using System.Windows.Media;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio;
using Galmeria.Data;

namespace Galmeria.SCS
{
    [SpecTableRoot, NoteTable(Text = "Трасса: Подъем вверх"), UgoType(UgoTypes.Trace, Text = "Трасса: Подъем вверх", Version = version)]
    [Serializable]
    public class ScsTraceUp : AcadTraceUp, IRoomSlave, IPortArchitecture, IDbSpecificationObject, IDbIdProvider, IWcPostObject, IScsWireTraceSegment, IPropertyGridImageProvider, I3DRecalcHeightObject, ICustomPropetyPage, INotRatatableDuringIndert
    {
        private const string TabName = "Подъем вверх";
        /// <summary>
        /// Must stay a compile-time constant because the UgoType attribute on the class reads it as
        /// its Version.
        /// </summary>
        public const int version = 8;

        /// <summary>
        /// Set from the wrapper center in Attach; RecalcHeight reuses its X and Y, so the plan
        /// position stays fixed while only Z changes.
        /// </summary>
        private Point3d _position;
        /// <summary>
        /// Starts at 1 and changes only through the SpecCount setter.
        /// </summary>
        private double _specCount = 1d;
        /// <summary>
        /// Holds a null placeholder until the constructor puts in a container bound to this object.
        /// </summary>
        private ClearableEmptyWithoutDefCtor<WireSegmentsContainer> _wireSegmentContainer = new ClearableEmptyWithoutDefCtor<WireSegmentsContainer>(null);
        /// <summary>
        /// Stays null until KnsWrapper is first read.
        /// </summary>
        private ClearableSetNull<ScsCanalTraceWrapper<ScsTraceUp>> _knsWrapper = new ClearableSetNull<ScsCanalTraceWrapper<ScsTraceUp>>(null);

        public ScsTraceUp() : base()
        {
            TitleName = TabName;
            _isSlave = true;
            // Must run before any cable member is used, because every one of them reads through
            // WireSegmentContainer and would otherwise see null.
            _wireSegmentContainer.Value = new WireSegmentsContainer(this);
        }

        #region overrides

        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);

            // Runs after base.Attach, so Position is taken from the same wrapper the base has just
            // attached.
            Position = wo.Center;
        }

        protected override AcadTraceVirtual CreateVirtualTraceSegment()
        {
            return new ScsTraceSegment();
        }

        public override void OnSave(IWsWoWrapper wo)
        {
            base.OnSave(wo);
            // The tooltip is rebuilt on every save, so it follows the current canal, cables,
            // fittings and heights.
            wo.TooltipString = GetTooltipString();
        }
        public override string  GetTooltipString ()
        {
            string tooltip = "Подъем вверх\n";
            // The canal line appears only when the canal is an ScsCanal; a null canal or another
            // canal type adds nothing.
            if (TraceCanal as ScsCanal != null)
            {
                tooltip += "Канал: " + TraceCanal.DbCanalName;
            }

            var cableTooltip = WireSegmentContainer.CableTooltip;
            // An empty cable tooltip is skipped, so no blank line is added.
            if (!string.IsNullOrEmpty(cableTooltip))
            {
                tooltip += "\n" + cableTooltip;
            }

            foreach (var item in FittingsInTrace)
            {
                    tooltip += "\n" + item.TitleName;  
            }
            // Both heights are always the last two lines, written with default number formatting;
            // for example, heights 0 and 3 end the text with the low mark 0 and then the up mark
            // 3.
            tooltip += "\nНижняя отметка: " + LowHeight;
            tooltip += "\nВерхняя отметка: " + UpHeight;

            return tooltip;
        }

        public override bool Show2DUgo
        {
            get
            {
                return false;
            }
        }

        public double MountingHeight
        {
            // Reads DownHeight through the explicit ITraceVertical implementation.
            get { return ((ITraceVertical)this).DownHeight; }
        }

        public void RecalcHeight()
        {
            // The base recalculation runs before the move, so the LowHeight read below already
            // holds the recomputed value.
            base.RecalcHeight(new List<double>(), false, true);
            using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                // The wrapper is opened before Center3D is written and closed afterwards, all
                // inside the using block.
                wo.Open();
                // Z is LowHeight times 1000 divided by AcadUnitSize; for example, LowHeight 2.5
                // with AcadUnitSize 1 gives Z = 2500.
                wo.Center3D = new Point3d(Position.X, Position.Y, LowHeight * 1000d / AcadUnitSize);
                wo.Close();
            }
        }

        public override void Regen3D()
        {
            // Heights and the 3D center are updated before the base regeneration runs.
            RecalcHeight();
            base.Regen3D();
        }

        private List<AcadDbData> FittingsInTrace
        {
            // Children are filtered by the IFittingDataObject type but returned typed as
            // AcadDbData.
            get { return GetChildren<AcadDbData>(typeof(IFittingDataObject)); }
        }

        protected override void SetDefaultObjectLayer()
        {
            // Looks up the layer configured for ScsTrace, not ScsTraceUp, so rises share the trace
            // layer; when no layer is configured, the object keeps its current layer.
            AcadSystemLayer layer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsTrace).Name);
            if (layer == null)
            {
                return;
            }
            ToolwareModule.LayerService.SetObjectLayer(this, layer);
        }

        public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
        {
            // Every out parameter gets a default first, so each return path below leaves them
            // assigned.
            noteType = CadNoteTypeList.NO_TYPE;
            strData = null;
            arrowType = AcadNoteLineArrow.NO_LINE;
            switch (type)
            {
                case NoteTypeEnum.Name:
                case NoteTypeEnum.Mark:
                case NoteTypeEnum.Type:
                case NoteTypeEnum.Description:
                    return false;
                // The canal note puts the canal name inline with an arrow; with no canal it
                // returns false.
                case NoteTypeEnum.Canal:
                    if (TraceCanal != null)
                    {
                        noteType = CadNoteTypeList.INLINE_TEXT_TYPE;
                        strData = new string[] { TraceCanal.DbCanalName };
                        arrowType = AcadNoteLineArrow.ARROW_LINE;
                        return true;
                    }
                    return false;
                case NoteTypeEnum.CanalSection:
                    if (TraceCanal != null)
                    {
                        // The section note sets only the line and arrow types and leaves strData
                        // null.
                        noteType = CadNoteTypeList.UP_LINE_TYPE;
                        arrowType = AcadNoteLineArrow.ARROW_LINE;
                        return true;
                    }
                    return false;
                case NoteTypeEnum.Custom:
                    // A custom note always returns true with the NO_TYPE, NO_LINE and null
                    // defaults.
                    return true;
                default:
                    return false;
            }
        }

        public override Enum Image
        {
            get { return ObjectLib.WireCommon.Images.Trace; }
        }

        public override CwColor TextColor
        {
            get { return CwColors.Black; }
        }
        #endregion

        #region IPropertyGridImageProvider members

        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                // The image comes from the first ScsCanal child's Db at that canal's height; with
                // no child canal there is no image.
                ScsCanal canal = GetChild<ScsCanal>(typeof(ScsCanal));
                if (canal == null)
                {
                    return null;
                }
                return canal.Db.GetBitmapOnLevel(canal.Height, false);
            }
        }

        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get { return string.Empty; }
        }

        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            // The event is raised only when it has subscribers.
            if (PropertyGridImageChanged != null)
            {
                PropertyGridImageChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IRoomSlave members

        public Point3d Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public string Category
        {
            // Returns a null category, a fixed room index of -1 with an ignored setter, both names
            // from TitleName, and this object as owner.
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

        #region IDbSpecificationObject members

        List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
        {
            get
            {
                // Keeps only the fittings that also implement IDbSpecificationObject; with no
                // fittings the result is an empty list.
                List<IDbSpecificationObject> result = new List<IDbSpecificationObject>();
                List<IFittingDataObject> fittings = GetChildren<IFittingDataObject>(typeof(IFittingDataObject));
                foreach (IFittingDataObject fitting in fittings)
                {
                    if (fitting is IDbSpecificationObject)
                    {
                        result.Add(fitting as IDbSpecificationObject);
                    }
                }
                return result;
            }
        }

        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        public bool IsSpec
        {
            // Always reports true; assignments are discarded.
            get { return true; }
            set { }
        }

        int IDbIdProvider.DbId
        {
            // Always -1; assignments are discarded.
            get { return -1; }
            set { }
        }

        #endregion

        #region IScsWireTraceSegment members

        [UgoProperty]
        [Reflection.Property(Text = "Имя стояка", Category = "1. Маркировка")]
        [Reflection.PropertyOrder(101)]
        public string PostName
        {
            get { return _postName; }
            set { _postName = value; }
        }
        private string _postName = "";

        [Reflection.PropertyOrder(102)]
        [UgoProperty]
        [Reflection.Property(Text = "Номер этажа", Category = "1. Маркировка")]
        public int PostFloor
        {
            get { return _postFloor; }
            set { _postFloor = value; }
        }

        private int _postFloor;


        ScsPostType IWcPostObject.PostType
        {
            // A rise always reports the UP post type.
            get { return ScsPostType.UP; }
        }

        void IWcPostObject.SetUpHeight (double upHeight)
        {
            // Changes the top only when it is not above the bottom and the new value differs from
            // LowHeight. For example, Low 0, Up 0, new 3 sets Up to 3, while Low 0, Up 5 ignores
            // any value.
            if ((UpHeight <= LowHeight) && (upHeight != LowHeight))
            {
                UpHeight = upHeight;
            }
        }

        [NoteField(Text = "Кабели")]
        public WireSegmentsContainer WireSegmentContainer
        {
            // The collections and cable operations below all delegate to this container.
            get { return _wireSegmentContainer.Value; }
        }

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

        public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            ScsCustomUserCable userCable = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
            if (userCable != null)
            {
                // A found cable is stamped with this object's AcId as its SegId; a null result is
                // returned unchanged.
                userCable.SegId = AcId;
            }
            return userCable;
        }

        public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
        }

        public GroomingItem DoGrooming()
        {
            return WireSegmentContainer.DoGrooming();
        }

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

        public ScsCanal Canal
        {
            get { return WireSegmentContainer.Canal; }
        }

        [SpecField(Text = "Список групп")]
        public List<ElGroupSegment> GroupSegments
        {
            get
            {
                // With no canal on the container the result is an empty list; otherwise it is the
                // canal's ElGroupSegment children.
                if (Canal == null)
                {
                    return new List<ElGroupSegment>();
                }
                return Canal.GetChildren<ElGroupSegment>(typeof(ElGroupSegment));
            }
        }

        #endregion

        #region ICustomPropetyPage members

        [Reflection.SubProperty]
        public ScsCanalTraceWrapper<ScsTraceUp> KnsWrapper
        {
            get
            {
                // Built on first access from TraceCanal cast to ScsCanal. A canal change after
                // that point is not picked up here, because the existing wrapper is returned.
                if (_knsWrapper.Value == null)
                {
                    _knsWrapper.Value = new ScsCanalTraceWrapper<ScsTraceUp>(this, TraceCanal as ScsCanal, TabName);
                }
                return _knsWrapper.Value;
            }
        }

        void ICustomPropetyPage.BeforShowPropPage()
        {
        }

        void ICustomPropetyPage.AfterShowPropPage()
        {
        }

        void ICustomPropetyPage.SetForm(Form form)
        {
            // Reading KnsWrapper creates the wrapper if needed, so the form is always stored on a
            // live wrapper.
            KnsWrapper.StructureComposeForm = form;
        }

        bool ICustomPropetyPage.DoAction()
        {
            // Reports false; no action is performed through this page.
            return false;
        }

        bool ICustomPropetyPage.IsOwnPropertyPage()
        {
            // Reports that this object supplies its own property page, which ShowProprtyPage opens
            // through the wrapper.
            return true;
        }

        void ICustomPropetyPage.ShowProprtyPage()
        {
            KnsWrapper.ShowProprtyPage();
        }

        #endregion
    }
}
