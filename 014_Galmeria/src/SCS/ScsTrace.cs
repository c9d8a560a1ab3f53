/*
 * Models one cable-trace segment on a drawing, together with a minimal text-element type. The
 * segment holds canal objects as children and a WireSegmentsContainer that keeps its cables,
 * volumes and grooming data. Most members read the segment's single canal through TraceCanal,
 * which is null unless exactly one canal child exists. Tooltips, note texts and property-grid
 * values are built from that canal, from the trace name and from the thread count. Setting the
 * height writes the canal value, updates the drawing object's 3D height and, through the property
 * grid, regenerates the connected nodes. Cable operations are passed straight to the container,
 * and the custom property page goes through a lazily built wrapper.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Reflection;
using Galmeria.Utils.NetLib;
using System.Drawing;
using System.Collections.Generic;
using Galmeria.Studio;

namespace Galmeria.SCS
{
    /// <summary>
    /// Registered under UGO type 2001 and hidden from the UGO editor; the Version argument refers
    /// to the constant below.
    /// </summary>
    [Serializable]
    [UgoType(2001, Text = "Трасса", Version = version, IsVisibleInUgoEditor = false),
     NoteTable(Text = "Трасса")]
    public class ScsTrace : AcadTrace, ILabeledObject, ITraceObject, IScsWireTraceSegment, IPropertyGridImageProvider, ICustomPropetyPage, IObjectContextMnuCommandProvider, I3DViewPartsObject
    {
        private const string TabName = "Свойства трассы";
        #region Version

        /// <summary>
        /// Passed to the UgoType attribute as the type's version.
        /// </summary>
        public const int version = 11;

        #endregion //Version

        /// <summary>
        /// The container is created here, bound to this instance; every cable-related member below
        /// dereferences it and so relies on this constructor having run.
        /// </summary>
        public ScsTrace()
        {
            TitleName = "Трасса";
            _wireSegmentContainer.Value = new WireSegmentsContainer(this);
        }

        /// <summary>
        /// The base save runs first, then the tooltip is computed and stored on the wrapper, so the
        /// tooltip reflects the segment as it is at save time.
        /// </summary>
        public override void OnSave(IWsWoWrapper wo)
        {
            base.OnSave(wo);
            wo.TooltipString = GetTooltipString();
        }

        /// <summary>
        /// Produces a detailed tip only when exactly one canal exists. For example, with canal name
        /// X, cable tooltip C, height 0.5 and trace name T1, the result is "Канал: X\nC\nВысота:
        /// 0.5м\nМарк. трассы: T1"; the last line is dropped when the name is null or empty.
        /// </summary>
        public override string GetTooltipString()
        {
            if (TraceCanal != null)
            {
                string tip = "";
                tip += "Канал: " + TraceCanal.DbCanalName + "\n" + WireSegmentContainer.CableTooltip;

                if (!string.IsNullOrEmpty(tip))
                    tip += "\n";

                tip += "Высота: " + TraceCanal.Height + "м";

                if (!string.IsNullOrEmpty(TraceName))
                    tip += "\nМарк. трассы: " + TraceName;

                return tip;
            }

            // Fallback when there are zero or several canals.
            return "Трасса";
        }

        /// <summary>
        /// The layer is looked up by the class name "ScsTrace"; if the settings have no such layer,
        /// the object's layer is left unchanged.
        /// </summary>
        protected override void SetDefaultObjectLayer()
        {
            AcadSystemLayer systemLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof (ScsTrace).Name);
            if (systemLayer == null)
                return;
            Galmeria.Acad.ToolwareModule.LayerService.SetObjectLayer(this, systemLayer);
        }

        /// <summary>
        /// The height record is looked up by the class name. Only the first canal in the child list
        /// receives the default height, and a segment with no canals is left untouched.
        /// </summary>
        protected override void SetDefaultObjectHeight()
        {
            CaeDefHeightRecord heightStruct = CaeModule.HeightManager.GetHeightRecord(typeof (ScsTrace).Name);
            if (heightStruct == null)
                return;
            if (((ITraceObject) this).CanalList.Count > 0)
            {
                ScsCanal canal = ((ITraceObject) this).CanalList[0] as ScsCanal;
                canal.Height = heightStruct.Height;
            }
        }

        /// <summary>
        /// Fills the out parameters for the requested note kind and returns whether that kind
        /// applies.
        /// </summary>
        public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType,
                                         out string[] strData)
        {
            // These defaults are what callers receive whenever the method returns false.
            noteType = 0;
            strData = null;
            arrowType = AcadNoteLineArrow.NO_LINE;
            switch (type)
            {
                // Reserve, Full and Short notes are not produced for a trace.
                case NoteTypeEnum.Reserve:
                case NoteTypeEnum.Full:
                case NoteTypeEnum.Short:
                    return false;
                // Number and TraceName both print the trace name.
                case NoteTypeEnum.Number:
                case NoteTypeEnum.TraceName:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    strData = new string[] {TraceName};
                    arrowType = AcadNoteLineArrow.ARROW_LINE;
                    return true;
                case NoteTypeEnum.ScsDbCanalName:
                    if (TraceCanal != null)
                    {
                        noteType = CadNoteTypeList.UP_LINE_TYPE;
                        strData = new string[] {DbCanalName};
                        arrowType = AcadNoteLineArrow.ARROW_LINE;
                        return true;
                    }
                    else
                        return false;
                // Reports true with strData left null, so only the line style and arrow are
                // supplied.
                case NoteTypeEnum.ScsLevelCanal:
                    if (TraceCanal != null)
                    {
                        noteType = CadNoteTypeList.UP_LINE_TYPE;
                        arrowType = AcadNoteLineArrow.ARROW_LINE;
                        return true;
                    }
                    else
                        return false;
                // Unlike ScsDbCanalName, these cases do not check for a canal first; their
                // properties handle a missing canal on their own.
                case NoteTypeEnum.ScsCanalLevelNote:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    strData = new string[] {CanalLevelNote};
                    arrowType = AcadNoteLineArrow.ARROW_LINE;
                    return true;
                case NoteTypeEnum.ScsPathName:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    strData = new string[] {GetGroupNote()};
                    arrowType = AcadNoteLineArrow.ARROW_LINE;
                    return true;
                case NoteTypeEnum.TubeNumber:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    strData = new string[] {ThreadNumber.ToString()};
                    arrowType = AcadNoteLineArrow.ARROW_LINE;
                    return true;
                // Thread cuts are drawn with no leader line.
                case NoteTypeEnum.ThreadCuts:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    strData = new string[] {ThreadCuts};
                    arrowType = AcadNoteLineArrow.NO_LINE;
                    return true;
                // Like ScsLevelCanal, returns true without any text.
                case NoteTypeEnum.ThreadLevel:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    arrowType = AcadNoteLineArrow.ARROW_LINE;
                    return true;
            }
            // Any note kind not listed above is unsupported.
            return false;
        }

        #region Service

        [NoteField(Text = "Тип канала")]
        public string DbCanalName
        {
            // "-" stands for "no single canal".
            get { return TraceCanal == null ? "-" : TraceCanal.DbCanalName; }
        }

        [NoteField(Text = "Уровень канала")]
        public string CanalLevelNote
        {
            // Each canal height is multiplied by 1000, truncated toward zero and given a sign
            // prefix, and the items are joined with ", ". For example, heights 1.25 and -0.5 give
            // "+ 1250, - 500"; a height of 0 gives "+ 0", and a segment with no canals gives an
            // empty string.
            get
            {
                string result = string.Empty;
                foreach (ICanalObject canalObj in ((ITraceObject) this).CanalList)
                {
                    if (result != "")
                        result += ", ";
                    if (canalObj.Height < 0)
                        result += "- " + ((int) (canalObj.Height*-1000));
                    else
                        result += "+ " + ((int) (canalObj.Height*1000));
                }
                return result;
            }
        }

        [NoteField(Text = "Засечки числа жил")]
        public string ThreadCuts
        {
            // Emits one slash per thread, so 3 gives "///". A zero or negative count gives "#".
            get
            {
                string thCut = "";
                for (int i = 0; i < ThreadNumber; i++)
                    thCut += "/";
                if (string.IsNullOrEmpty(thCut))
                    thCut = "#";
                return thCut;
            }
        }
        
        [NoteField(Text = "Число жил"), UgoProperty()]
        public int ThreadNumber
        {
            get { return _threadNumber; }
            set { _threadNumber = value; }
        }
        
        
        #region GetGroupNote method

        /// <summary>
        /// Groups the canal's IGroupSegment contents by source name in dictionary enumeration
        /// order. For example, sources A with groups 1 and 2 and B with group 3 give "A: №1, 2; B:
        /// №3". A canal with no group segments gives "-".
        /// </summary>
        private string GetGroupNote()
        {
            string rez = "";
            var canal = TraceCanal;
            var srcCanal = new Dictionary<string, List<string>>();
            
            // With zero or several canals TraceCanal is null and the result is "-". Only the
            // ScsPathName note reaches this method, and that case does not check the canal first.
            if (canal == null)
                return "-";
            foreach (var o in canal.ContentList)
            {
                var elG = o as IGroupSegment;
                if (elG != null)
                {
                    var src = elG.SrcName;
                    // The first group seen for a source creates its list, and later groups append
                    // to it, so each source appears only once in the text.
                    if (!srcCanal.ContainsKey(src))
                    {
                        srcCanal.Add(src, new List<string>());
                    }
                    srcCanal[src].Add(elG.GroupName);
                }
            }
            foreach (var s in srcCanal)
            {
                if (!string.IsNullOrEmpty(rez))
                {
                    rez += "; ";
                }
                rez += s.Key + ": №";
                // Tracks the first group of each source so that commas go only between group
                // names.
                bool _first = true;
                foreach (string sV in s.Value)
                {
                    if (!_first)
                    {
                        rez += ", ";
                    }
                    _first = false;
                    rez += sV;
                }

            }

            return string.IsNullOrEmpty(rez) ? "-" : rez;
        }

        #endregion GetGroupNote method

        /// <summary>
        /// Returns null for zero or several canals, and also when the single child is not an
        /// ScsCanal. Callers treat null as "no canal".
        /// </summary>
        [NoteField(Text = "Трасса-канал")]
        public ScsCanal TraceCanal
        {
            get
            {
                ITraceObject t = this;
                if (t.CanalList.Count == 1)
                    return t.CanalList[0] as ScsCanal;
                else
                    return null;
            }
        }

        protected override string ContentNameDefault
        {
            get { return "Трасса"; }
        }

        /// <summary>
        /// Supplies ScsTraceSegment as the virtual segment type for the AcadTrace base.
        /// </summary>
        protected override AcadTraceVirtual CreateVirtualTraceSegment()
        {
            return new ScsTraceSegment();
        }

        public override Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.Trace; }
        }

        [Property(Visible = false)]
        public bool IsDbCanal
        {
            get
            {
                // Gives false when TraceCanal is null, i.e. when the segment holds zero or more than
                // one canal. The property filter above reads this, so a segment without exactly
                // one canal is not treated as a DB canal.
                if (TraceCanal == null || TraceCanal.GetType() == typeof (ScsCanal))
                    return false;
                return true;
            }
        }


        /// <summary>
        /// Hidden property that the DynamicPropertyFilter on MountSetMethod compares with
        /// "Electrica".
        /// </summary>
        [Property(Text = "AppType", Visible = false)]
        public ApplicationTypeEnum AppType
        {
            get
            {
                return CaeApplication.ApplicationType;
            }
        }

        /// <summary>
        /// Способ установки узлов крепления для Электрики
        /// </summary>
        [
            Property(Text = "Способ установки узлов крепления", Category = "3. Конфигурация КНС", ReadOnly = true)
            , PropertyOrder(139), DynamicPropertyFilter("IsDbCanal", "True"),
            DynamicPropertyFilter("AppType", "Electrica")
        ]
        public PostSetMathodEnum MountSetMethod
        {
            // Walks every node of this segment and the incoming objects of each node. If any of
            // them opens as an ScsGutterPost, the method answers MANUAL; otherwise, or when there
            // is no net, it answers AUTO. The attributes show the value only for a DB canal in the
            // Electrica application.
            get
            {
                var net = Net;
                if (net == null)
                    return PostSetMathodEnum.AUTO;
                
                GlobalId[] nodesId = ToolwareModule.AcadServices.GraphIterator.getNodes(AcId);
                foreach (GlobalId noId in nodesId)
                {
                    GlobalId[] inB;
                    GlobalId[] outB;
                    ToolwareModule.AcadServices.GraphIterator.getNodeObjects(out outB, out inB, noId);
                    foreach (GlobalId attId in inB)
                    {
                        ScsGutterPost post = net.OpenObject(attId) as ScsGutterPost;
                        if (post != null)
                        {
                            return PostSetMathodEnum.MANUAL;
                        }
                    }
                }
                return PostSetMathodEnum.AUTO;
            }
        }
        /// <summary>
        /// получение настенных точек крепления
        /// </summary>
        public List<ScsGutterPost> MountGutterPosts
        {
            // Uses the same node walk as MountSetMethod but collects every post instead of
            // stopping at the first. A post reached from two nodes is added twice, and the list is
            // empty when there is no net.
            get
            {
                List<ScsGutterPost> rez = new List<ScsGutterPost>();
                var net = Net;
                if (net == null)
                    return rez;

                GlobalId[] nodesId = ToolwareModule.AcadServices.GraphIterator.getNodes(AcId);
                foreach (GlobalId noId in nodesId)
                {
                    GlobalId[] inB;
                    GlobalId[] outB;
                    ToolwareModule.AcadServices.GraphIterator.getNodeObjects(out outB, out inB, noId);
                    foreach (GlobalId attId in inB)
                    {
                        ScsGutterPost post = net.OpenObject(attId) as ScsGutterPost;
                        if (post != null)
                        {
                            rez.Add(post);
                        }
                    }
                }
                return rez;
            }
        }


        [NoteField(Text = "Позиция (Маркировка) [Выноска]"), PropertyOrder(100)
         , Property(Text = "Позиция (Маркировка)", Category = "1. Маркировка"), UgoProperty()
        ]
        public string TraceName
        {
            get { return _traceName; }
            set { _traceName = value; }
        }

        /// <summary>
        /// Plain flag with no logic of its own.
        /// </summary>
        public bool IsTraceNamingDone { get; set; }
        
        [PropertyOrder(101), UgoProperty(DefValue = true)
        , Property(Text = "Автоматическая маркировка", Category = "1. Маркировка")
        ]
        public bool IsDoMarking
        {
            get { return _isDoMarking; }
            set { _isDoMarking = value; }
        }


        /// <summary>
        /// Reads and writes the canal's HeightSerializer value; the getter returns 0 when there is
        /// no single canal.
        /// </summary>
        public double Height
        {
            get
            {
                ScsCanal canal = this.TraceCanal;
                if (canal == null) return 0;
                return canal.HeightSerializer;
            }
            set
            {
                ScsCanal canal = this.TraceCanal;
                // With no single canal the setter does nothing, not even the drawing update.
                if (canal == null) return;

                canal.HeightSerializer = value;
                // The drawing object is opened by AcId and its 3D height is set in drawing units:
                // value×1000/AcadUnitSize, so 1.5 with AcadUnitSize 1 gives 1500. The using block
                // disposes the wrapper after Close.
                using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wo.workWith(AcId);
                    wo.Open();
                    wo.Height3D = ((value*1000)/AcadUnitSize);
                    wo.Close();
                }
            }
        }


        /// <summary>
        /// Property-grid entry for the height. Unlike Height itself, it also regenerates the
        /// connected nodes.
        /// </summary>
        [Property(Text = "Высота канала, м", Category = "2. Проектные параметры"),
         PropertyOrder(101)]
        public double HeightPrp
        {
            get { return Height; }
            set
            {
                // The height must be stored before RecalcHeight runs, so that the nodes regenerate
                // against the new value.
                Height = value;
                RecalcHeight();
            }
        }

        /// <summary>
        /// Collects the distinct incoming objects of every non-null connection node. Each one that
        /// is a vertical trace object or implements I3DRecalcHeightObject then has its 3D
        /// regenerated. An object that is both is regenerated twice, and an object that does not
        /// open as an AcadNode is skipped.
        /// </summary>
        private void RecalcHeight()
        {
            var tempNodes = ToolwareModule.AcadServices.GraphIterator.getConnectionNodes(AcId);
            var nodes = new List<GlobalId>();
            foreach (var nId in tempNodes)
            {
                if (!nId.IsNull)
                {
                    GlobalId[] inB, outB;
                    ToolwareModule.AcadServices.GraphIterator.getNodeObjects(out outB, out inB, nId);
                    foreach (GlobalId oId in inB)
                    {
                        if (!nodes.Contains(oId))
                            nodes.Add(oId);
                    }
                }
            }
            foreach (GlobalId ogId in nodes)
            {
                AcadNode obj = this.Net.OpenObject(ogId) as AcadNode;
                AcadVerticalTraceObject vobj = obj as AcadVerticalTraceObject;
                if (vobj != null)
                    vobj.Regen3D();
                I3DRecalcHeightObject geom = obj as I3DRecalcHeightObject;
                if (geom != null)
                    obj.Regen3D();

            }
        }

        /// <summary>
        /// Hides the base member of the same name with its own stored field.
        /// </summary>
        [UgoProperty()]
        public new ObjectId CanalTraceId
        {
            get { return _canalTraceId; }
            set { _canalTraceId = value; }
        }

        [Markable("№ участка")]
        public string МarkSegmentNumber
        {
            get { return _markSegmentNumber; }
            set { _markSegmentNumber = value; }
        }

        #endregion //Service

        #region ITraceObject members

        #region ITraceObject Members

        /// <summary>
        /// Marking is another name for TraceName, so both read and write the same field.
        /// </summary>
        public string Marking
        {
            get { return TraceName; }
            set { TraceName = value; }
        }

        /// <summary>
        /// Queried from the children on every access, so TraceCanal and the height logic always see
        /// the current child set.
        /// </summary>
        List<ICanalObject> ITraceObject.CanalList
        {
            get { return GetChildren<ICanalObject>(typeof (ICanalObject)); }
        }

        #endregion //ITraceObject Members

        #endregion //ITraceObject members

        #region IScsWireTraceSegment members

        [NoteField(Text = "Кабели")]
        public WireSegmentsContainer WireSegmentContainer
        {
            // Set in the constructor, so it is non-null for a constructed instance.
            get { return _wireSegmentContainer.Value; }
        }

        /// <summary>
        /// These four lists pass through to the container, so they expose the container's data and
        /// do not keep copies of their own.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCustomUserCable))]
        public List<ScsCustomUserCable> UserCables
        {
            get { return WireSegmentContainer.UserCables; }
        }

        [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof (ScsCanalVolume))]
        public List<ScsCanalVolume> CanalVolumes
        {
            get { return WireSegmentContainer.CanalVolumes; }
        }

        [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCanalSpace))]
        public List<ScsCanalSpace> CanalSpaces
        {
            get { return WireSegmentContainer.CanalSpaces; }
        }

        [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof (ScsSegmentCable))]
        public List<ScsSegmentCable> RouteCables
        {
            get { return WireSegmentContainer.RouteCables; }
        }


        /// <summary>
        /// The reset and clear overloads below forward to the container without any added logic.
        /// </summary>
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


        /// <summary>
        /// Forwards to the container, which builds and returns the segment cable record.
        /// </summary>
        public ScsSegmentCable AppendCable(ApplicationTypeEnum appType , CableTypeEnum conType,
                                           int segId, GlobalId masterId, GlobalId outId, IDbCable cable, int cableCount)
        {
            return WireSegmentContainer.AppendCable(appType, conType, segId, masterId, outId, cable, cableCount);
        }

        public void AppendUserCable( ApplicationTypeEnum appType , CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
        }

        /// <summary>
        /// A found user cable is stamped with this segment's AcId before it is returned; null
        /// passes through unchanged.
        /// </summary>
        public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            var uc = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
            if (uc != null)
                uc.SegId = this.AcId;
            return uc;
        }

        public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
        {
            WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
        }

        #region объемы канала

        /// <summary>
        /// Grooming and canal-volume data come entirely from the container.
        /// </summary>
        public GroomingItem DoGrooming()
        {
            return WireSegmentContainer.DoGrooming();
        }

        public List<GroomingCableGroup> GetGroomingCableGroups()
        {
            return WireSegmentContainer.GetGroomingCableGroups();
        }

        [ UgoProperty()]
        public ScsCableVolumeAttachment CableVolumeAttachment
        {
            get { return WireSegmentContainer.CableVolumeAttachment; }
            set { WireSegmentContainer.CableVolumeAttachment = value; }

        }


        #endregion объемы канала


        /// <summary>
        /// Taken from the container, not from the child list that TraceCanal uses; Get3DViews and
        /// GroupSegments depend on this one.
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
                // Returns an empty list rather than null, so callers can iterate without a check.
                if (Canal == null)
                    return new List<ElGroupSegment>();
                return Canal.GetChildren<ElGroupSegment>(typeof (ElGroupSegment));
            }
        }

        #endregion

        /// <summary>
        /// Starts out empty and receives its container in the constructor.
        /// </summary>
        private ClearableEmptyWithoutDefCtor<WireSegmentsContainer> _wireSegmentContainer = new ClearableEmptyWithoutDefCtor<WireSegmentsContainer>(null);

        #region IPropertyGridIconProvider members

        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            // Finds the canal with GetChild rather than TraceCanal and returns its database bitmap
            // for the canal height, unmirrored; it returns null when there is no ScsCanal child.
            get
            {
                var canal = this.GetChild<ScsCanal>(typeof (ScsCanal));
                if (canal == null)
                    return null;

                return canal.Db.GetBitmapOnLevel(canal.Height, false);
            }
        }

        /// <summary>
        /// Same bitmap lookup as the property-grid image, but the mirror flag comes from
        /// IsTraceCutMirror.
        /// </summary>
        public ImageSource TraceCutImage(bool reverseDir)
        {
            var canal = this.GetChild<ScsCanal>(typeof (ScsCanal));
            if (canal == null)
                return null;

            bool mirror = IsTraceCutMirror(reverseDir);

            return canal.Db.GetBitmapOnLevel(canal.Height, mirror);
        }

        /// <summary>
        /// Mirrors when reverseDir differs from "orientation is RIGHT". RIGHT with false gives
        /// true, RIGHT with true gives false, any other orientation with false gives false, and
        /// with true gives true.
        /// </summary>
        internal bool IsTraceCutMirror(bool reverseDir)
        {
            bool isRightOriented = false;
            if (Orientation == ConnectorOrientation.RIGHT)
            {
                isRightOriented = true;
            }
            return !(reverseDir == isRightOriented);
        }

        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            // No path is given; the image comes only from PropertyGridImage.
            get { return string.Empty; }
        }

        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            if (PropertyGridImageChanged != null)
                PropertyGridImageChanged(this, EventArgs.Empty);
        }

        #endregion //IPropertyGridIconProvider members

        /// <summary>
        /// "-" is the default marking until a name is assigned.
        /// </summary>
        private string _traceName = "-";

        /// <summary>
        /// Matches the DefValue true declared on the IsDoMarking property.
        /// </summary>
        private bool _isDoMarking = true;
        #region ICustomPropetyPage Members

        [SubProperty]
        public ScsCanalTraceWrapper<ScsTrace> KnsWrapper
        {
            // Created on first access with the TraceCanal of that moment, and then reused. The
            // canal captured at creation stays with that wrapper instance even if the children
            // change later.
            get
            {
                if (_knsWrapper.Value == null)
                    _knsWrapper.Value = new ScsCanalTraceWrapper<ScsTrace>(this, TraceCanal, TabName);
                return _knsWrapper.Value;
            }
        }

        private ClearableSetNull<ScsCanalTraceWrapper<ScsTrace>> _knsWrapper = new ClearableSetNull<ScsCanalTraceWrapper<ScsTrace>>(null);
        private int _threadNumber;
        private ObjectId _canalTraceId;
        private string _markSegmentNumber;
        void ICustomPropetyPage.BeforShowPropPage()
        {
            // do nothing
        }
        
        
        void ICustomPropetyPage.AfterShowPropPage()
        {
            // do nothing
        }

        
        /// <summary>
        /// Touching KnsWrapper here creates the wrapper if it does not exist yet.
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
            // Reports that the segment supplies its own property page, which is shown through the
            // wrapper.
            return true;
        }

        void ICustomPropetyPage.ShowProprtyPage()
        {
            KnsWrapper.ShowProprtyPage();
        }

        #endregion

        #region IObjectContextMnuCommandProvider members

        /// <summary>
        /// Grooming commands are added only to the COMMON context menu; other menu types get
        /// nothing from this segment.
        /// </summary>
        public void AppendMnuCommands(ContextMnuCommandType menuType)
        {
            IAcadCommandRegisterService cmds = ToolwareModule.AcadServices.Commands;

            if (menuType == ContextMnuCommandType.COMMON)
            {
                ElGroomingAppendMenu.AppendMnuCommands(this);
            }
        }

        #endregion


        /// <summary>
        /// The trace has no 2D symbol in its 3D view set.
        /// </summary>
        public bool Show2DUgo { get { return false; } }


        /// <summary>
        /// Returns one section view part filled with the container canal's section items when that
        /// canal exists and has a shape other than NO; otherwise it returns an empty list.
        /// </summary>
        public List<IViewPart> Get3DViews()
        {
            var viewParts = new List<IViewPart>();
            if (this.Canal != null && this.Canal.CanalGeomShape != CanalShape.NO)
            {
                var viewPart = new SectionTraceViewPart(false, 0, 0, 0);
                SectionTraceViewPart.AddCanalSectionItems(this.Canal, viewPart );
                viewParts.Add(viewPart);
            }
            return viewParts;
        }
    }







    /// <summary>
    /// Text element registered under UGO type 2026 at version 2 and hidden from the UGO editor; it
    /// adds nothing to AcadTextElement beyond that registration.
    /// </summary>
    [Serializable]
    [UgoType(2026, Text = "Текстовый-элемент", Version = version, IsVisibleInUgoEditor = false)]
    public class ScsTextElement : AcadTextElement
    {
        #region Version

        public const int version = 2;

        #endregion //Version
    }
}
