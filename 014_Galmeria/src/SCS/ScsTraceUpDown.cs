/*
 * Models a vertical pass-through trace segment that carries cables, a canal and fittings, and
 * reports itself to specifications, notes, tooltips and port lists. The constructor binds a wire
 * segment container to this object, and most cable, canal and grooming members simply pass through
 * to it. Attach records the wrapper's centre as the position, and OnSave writes a tooltip built
 * from the canal name, cable text, fitting titles and both heights. A canal wrapper is created on
 * first use and serves the property page hooks. Several interface members return fixed values,
 * such as a room index and database id of -1 and an IsSpec of true.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.CAE.ChecksLib.Checks;
using Galmeria.CAE.Module;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Forms;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using Images = Galmeria.ObjectLib.WireCommon.Images;


namespace Galmeria.SCS
{
    /// <summary>
    /// Сквозной подъем
    /// </summary>
    [Serializable]
    [NoteTable(Text = "Трасса: Сквозной подъем")]
    [UgoType(2019, Text = "Трасса: Сквозной подъем", Version = version)]
    [NotConnectedWithTraceCheck]
    [SpecTableRoot]
    public class ScsTraceUpDown : AcadTraceUpDown, IRoomSlave, IPortSlave, IPortMasterSlave, IPortArchitecture, IDbSpecificationObject, IDbIdProvider, IWcPostObject, IScsWireTraceSegment, ICustomPropetyPage, IPropertyGridImageProvider, I3DRecalcHeightObject, INotRatatableDuringIndert
    {
        /// <summary>
        /// Used both as the default title and as the caption given to the canal wrapper.
        /// </summary>
        private const string TabName = "Сквозной подъем";

        public const int version = 8;

        private Point3d _position;
        private int _postFloor;
        /// <summary>
        /// A new trace counts as one unit in specifications until SpecCount is set.
        /// </summary>
        private double _specCount = 1.0;
        private string _postName = "";

        #region ctor

        public ScsTraceUpDown()
        {
            TitleName = TabName;
            _isSlave = true;
            _wireSegmentContainer.Value = new WireSegmentsContainer(this);
        }

        /// <summary>
        /// The base attach runs first, then the position is taken from the wrapper's centre.
        /// </summary>
        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            Position = wo.Center;
        }

        /// <summary>
        /// Virtual trace segments of this trace are created as ScsTraceSegment.
        /// </summary>
        protected override AcadTraceVirtual CreateVirtualTraceSegment()
        {
            return new ScsTraceSegment();
        }

        #endregion

        #region Section 1 (Overrides)

        public override void OnSave(IWsWoWrapper wo)
        {
            base.OnSave(wo);
            // Set after the base save, so the tooltip is rebuilt from the current state on each
            // save.
            wo.TooltipString = this.GetTooltipString();
        }

        public override string GetTooltipString()
        {
            string result = "Сквозной подъем\n";
            // The canal line appears only when the trace canal is an ScsCanal. A canal "K", one
            // fitting "F" and heights 0 and 3 give "Сквозной подъем", "Канал: K", then the cable
            // text if any, "F", "Нижняя отметка: 0" and "Верхняя отметка: 3", one per line.
            ScsCanal canal = TraceCanal as ScsCanal;
            if (canal != null)
            {
                result += "Канал: " + TraceCanal.DbCanalName;
            }
            string str = WireSegmentContainer.CableTooltip;
            if (!string.IsNullOrEmpty(str))
                result = result + "\n" + str;

            foreach (AcadDbData fittingData in FittingsInTrace)
                result = result + "\n" + fittingData.TitleName;

            result = result + "\nНижняя отметка: " + LowHeight;
            result = result + "\nВерхняя отметка: " + UpHeight;

            return result;
        }

        public override bool Show2DUgo
        {
            get { return false; }
        }

        #endregion

        #region I3DRecalcHeightObject Members

        /// <summary>
        /// The mounting height is the lower height, read through the explicit ITraceVertical
        /// member.
        /// </summary>
        public double MountingHeight
        {
            get { return ((ITraceVertical)this).DownHeight; }
        }

        public void RecalcHeight()
        {
        }        

        #endregion

        System.Windows.Media.ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get 
            {
                // Uses the first ScsCanal child rather than TraceCanal; without one the property
                // grid shows no image.
                ScsCanal can = GetChild<ScsCanal>(typeof(ScsCanal));
                if (can == null)
                    return null;
                return can.Db.GetBitmapOnLevel(can.Height, false);
            }
        }

        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get { return string.Empty; }
        }

        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            if (PropertyGridImageChanged != null)
                PropertyGridImageChanged(this, EventArgs.Empty);
        }

        #region some rough, probably, temporary workarounds

        /// <summary>
        /// Selects children implementing IFittingDataObject as AcadDbData and builds a new list on
        /// each read.
        /// </summary>
        private List<AcadDbData> FittingsInTrace
        {
            get { return GetChildren<AcadDbData>(typeof(IFittingDataObject)); }
        }
        #endregion 



        #region private methods

        /// <summary>
        /// определение дефолтного имени layer - для трассы и всех производных от нее 
        /// имя layer'a равно имени класса (без NameSpace)
        /// </summary>
        protected override void SetDefaultObjectLayer()
        {
            // Looks up the layer by the ScsTrace class name, so this trace goes on the same layer
            // as plain traces; if the settings hold no such layer, the object's layer is left
            // unchanged.
            AcadSystemLayer acadLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsTrace).Name);
            if (acadLayer == null)
            {
                return;
            }
            ToolwareModule.LayerService.SetObjectLayer(this, acadLayer);
        }

        public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
        {
            // All out values are set to neutral values first, so every branch below returns with
            // them assigned.
            noteType = CadNoteTypeList.NO_TYPE;
            strData = null;
            arrowType = AcadNoteLineArrow.NO_LINE;
            switch (type)
            {
                case NoteTypeEnum.ATTACHED:
                case NoteTypeEnum.ATTACHED_WITH_LINE:
                case NoteTypeEnum.AUTONOTE:
                case NoteTypeEnum.AUTONOTE_WITH_LINE:
                    return false;
                case NoteTypeEnum.TRACE_CANAL:
                    if (this.TraceCanal != null)
                    {
                        noteType = CadNoteTypeList.UP_LINE_TYPE;
                        strData = new string[] { this.TraceCanal.DbCanalName };
                        arrowType = AcadNoteLineArrow.ARROW_LINE;
                        return true;
                    }
                    return false;
                // Only an arrow line is drawn; the text stays null.
                case NoteTypeEnum.TRACE_CANAL_LINE:
                    if (this.TraceCanal != null)
                    {
                        noteType = CadNoteTypeList.NO_TYPE;
                        arrowType = AcadNoteLineArrow.ARROW_LINE;
                        return true;
                    }
                    return false;
                // Returns true with no type, arrow or text.
                case NoteTypeEnum.TRACE_NAME:
                    return true;
                default:
                    return false;
            }

        }
        #endregion

        #region IAcadData memebers

        public override Enum Image
        {
            get { return Images.Trace; }
        }
        #endregion

        #region IPortSlave Members

        public Point3d Position
        {
            get { return _position; }
            set
            {
                _position = value;
            }
        }

        public string Category
        {
            get { return null; }
        }

        #endregion

        #region IRoomSlave Members

        /// <summary>
        /// Always -1, and assignments are discarded, so this trace never belongs to a room.
        /// </summary>
        public int RoomIndex
        {
            get { return -1; }
            set { }
        }

        #endregion

        #region IListObject Members

        /// <summary>
        /// Both the slave name and the database name are the title.
        /// </summary>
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
            get
            {
                return CwColors.Black;
            }
        }

        #region IDbSpecificationObject Members

        List<Galmeria.Acad.IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
        {
            get
            {
                List<IDbSpecificationObject> ret = new List<IDbSpecificationObject>();
                // Only fittings that also implement IDbSpecificationObject are reported; a new
                // list is built on each read.
                List<IFittingDataObject> fittsInTrace = GetChildren<IFittingDataObject>(typeof(IFittingDataObject));
                foreach (IFittingDataObject fitting in fittsInTrace)
                {
                    if (fitting is Galmeria.Acad.IDbSpecificationObject)
                    {
                        ret.Add(fitting as Galmeria.Acad.IDbSpecificationObject);
                    }
                }
                return ret;
            }
        }

        public double SpecCount
        {
            get { return _specCount; }
            set
            {
                _specCount = value;
            }
        }

        /// <summary>
        /// Always true; the setter ignores its value.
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

        #region IDomainDbData Members

        /// <summary>
        /// Always -1, and writes are ignored.
        /// </summary>
        int IDbIdProvider.DbId
        {
            set { }
            get { return -1; }
        }

        #endregion

        [UgoProperty]
        [Property(Text = "Имя стояка", Category = "1. Маркировка")]
        [PropertyOrder(101)]
        public string PostName
        {
            get { return _postName; }
            set { _postName = value; }
        }

        [UgoProperty]
        [Property(Text = "Номер этажа", Category = "1. Маркировка")]
        [PropertyOrder(102)]
        public int PostFloor
        {
            get { return _postFloor; }
            set
            {
                _postFloor = value;
            }
        }

        #region IWcPostObject Members

        ScsPostType IWcPostObject.PostType
        {
            get { return ScsPostType.UP_DOWN; }
        }

        void IWcPostObject.SetUpHeight(double upHeight)
        {
            // The new height is applied only while the upper height is not above the lower one.
            // With both at 0, a call with 3 sets UpHeight to 3, and a later call with 5 is ignored
            // because 3 is above 0.
            if (UpHeight <= LowHeight)
            {
                // A value equal to the lower height would still leave no rise, so it is skipped.
                if (upHeight == LowHeight)
                    return;
                UpHeight = upHeight;
            }
        }

        #endregion
      

        #region Wire logic

        /// <summary>
        /// Starts empty; the constructor fills it, and every pass-through member below reads it
        /// through WireSegmentContainer.
        /// </summary>
        ClearableEmptyWithoutDefCtor<WireSegmentsContainer> _wireSegmentContainer = new ClearableEmptyWithoutDefCtor<WireSegmentsContainer>(null);

        [NoteField(Text = "Кабели")]
        public WireSegmentsContainer WireSegmentContainer
        {
            get { return _wireSegmentContainer.Value; }
        }

        /// <summary>
        /// These collection properties return the container's own lists, not copies.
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

        public ScsSegmentCable AppendCable(ApplicationTypeEnum appType, CableTypeEnum conType, int segId,
                                                         GlobalId masterId, GlobalId outId, IDbCable cable, int cableCount)
        {
            return WireSegmentContainer.AppendCable(appType, conType, segId, masterId, outId, cable, cableCount);
        }

        public void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType,
            GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
        }

        public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType,
            GlobalId masterId, GlobalId outId)
        {
            ScsCustomUserCable result = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
            // The found cable gets this trace's AcId as its segment id before it is returned.
            if (result != null)
                result.SegId = AcId;
            return result;
        }

        public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, 
            GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
        }

        #endregion

        #region Grooming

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

        #endregion

        #region КНС+КНМ

        /// <summary>
        /// Comes from the wire container, while the tooltip, notes and KnsWrapper use TraceCanal.
        /// </summary>
        public ScsCanal Canal
        {
            get { return WireSegmentContainer.Canal; }
        }

        [SpecField(Text = "Список групп")]
        public List<ElGroupSegment> GroupSegments
        {
            get
            {
                // Without a canal an empty list is returned, never null.
                if (Canal == null)
                {
                    return new List<ElGroupSegment>();
                }
                return Canal.GetChildren<ElGroupSegment>(typeof(ElGroupSegment));
            }
        }

        [SubProperty]
        public ScsCanalTraceWrapper<ScsTraceUpDown> KnsWrapper
        {
            get
            {
                // Built on first read with TraceCanal as ScsCanal at that moment, then reused as
                // long as the holder keeps it.
                if (_knsWrapper.Value == null)
                {
                    _knsWrapper.Value = new ScsCanalTraceWrapper<ScsTraceUpDown>(this, TraceCanal as ScsCanal, TabName);
                }
                return _knsWrapper.Value;
            }
        }


        ClearableSetNull<ScsCanalTraceWrapper<ScsTraceUpDown>> _knsWrapper = 
            new ClearableSetNull<ScsCanalTraceWrapper<ScsTraceUpDown>>(null);



        void ICustomPropetyPage.BeforShowPropPage()
        {
        }

        void ICustomPropetyPage.AfterShowPropPage()
        {
        }

        void ICustomPropetyPage.SetForm(System.Windows.Forms.Form form)
        {
            KnsWrapper.StructureComposeForm = form;
        }

        bool ICustomPropetyPage.DoAction()
        {
            return false;
        }

        bool ICustomPropetyPage.IsOwnPropertyPage()
        {
            // Returns true so the trace uses its own page, shown through the wrapper.
            return true;
        }

        void ICustomPropetyPage.ShowProprtyPage()
        {
            KnsWrapper.ShowProprtyPage();
        }
        #endregion
    }
}
