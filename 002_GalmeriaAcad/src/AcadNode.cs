/*
 * Represents a drawing object as a node in the master-slave model, forwarding most of its drawing
 * properties to a wrapper bound to AcId. Nearly every drawing accessor follows one pattern: create
 * a wrapper from the factory, bind it with workWith(AcId), Open, do one read or write, Close, then
 * dispose it. Attach copies the id, complex owner, position, unit size and paper scale from an
 * open wrapper into fields, and OnSave writes stretch factors back. Open loads the node from the
 * net, attaches it to the drawing, then calls Load. Save and SaveMe hand the node to its Net, or
 * to a new one when Net is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Kit;
using Galmeria.Platform;
using Galmeria.Design;
using Galmeria.Reflection;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using System.Windows;
using Galmeria.Common.Nets;
using Galmeria.Studio;
using System.IO.Packaging;               


     
namespace Galmeria.Acad
{
    [Serializable]
    public class AcadNode : AcadMasterSlaveObject, IAcadNode,IAcadMasterSlaveObject,IAreaObject
    {
        #region IAcadNode Members

        /// <summary>
        /// Copies state from a wrapper that is already open. The owner arrives as an ObjectId, so
        /// it is turned into a handle and paired with the wrapper's paperId to form a GlobalId.
        /// That id becomes both ComplexOwnerId and ParentObjectId. getWoPosition also fills
        /// _isWoPosition through its ref argument, and the two values back IAreaObject.AreaPosition
        /// and IsPosition.
        /// </summary>
        public virtual void Attach(IWsWoWrapper wo)
        {
           AcId = wo.GlbId;
           ObjectId oldUgoId = wo.WoDrive.ComplexOwner;
           GlobalId uGlId;
           uGlId.handle = ToolwareModule.AcadServices.WoFactory.GetHandleById(oldUgoId);
           uGlId.paperId = wo.GlbId.paperId;
            ComplexOwnerId = uGlId;
            ParentObjectId = uGlId;

            _woPosition = wo.getWoPosition(ref _isWoPosition);
            AcadUnitSize = wo.AcadUnitSize;
            PaperScale = wo.PaperScale;
        }
        /// <summary>
        /// Acts only for an IStretchObject node on a wrapper that IsStretch. The target size is
        /// divided by PaperScale and then by the wrapper's default size: StretchSizeX 200,
        /// PaperScale 2 and DefX 50 give 200 / 2 = 100, then 100 / 50 = XStretch 2. If any of the
        /// four values is not positive, the factors are left unchanged. When no stretch is needed
        /// or PaperScale is not positive, both factors reset to 1.
        /// </summary>
        public virtual void OnSave(IWsWoWrapper wo)
        {
            IStretchObject so = this as IStretchObject;
            if (so != null && wo.IsStretch)
            {              
                if (so.IsNeedStretch && PaperScale>0)
                {
                    double ext_x = so.StretchSizeX/PaperScale;
                    double ext_y = so.StretchSizeY/PaperScale;

                    double defx = wo.DefX;
                    double defy = wo.DefY;
                    
                    if (ext_x > 0 && ext_y > 0 && defx > 0 && defy > 0)
                    {
                        wo.XStretch = ext_x / defx;
                        wo.YStretch = ext_y / defy;
                    }               
                }
                else 
                {
                    wo.XStretch = 1;
                    wo.YStretch = 1;
                }
                
            }
        }

        /// <summary>
        /// Новый объект уже создан на чертеже. Производится его инициализация: загрузка данных в объект из его объекта УГО, или создание объекта УГО и сохранение данных из объекта в объекте УГО.
        /// </summary>
        public override void Load()
        {            
        }
        public virtual void Create()
        {
        }

        /// <summary>
        /// Opens a short-lived wrapper on id only for the copy done by Attach(IWsWoWrapper).
        /// </summary>
        public void Attach(GlobalId id)
        {
            using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(id);
                wo.Open();
                Attach(wo);
                wo.Close();
            }
        }
        /// <summary>
        /// Сохраняет данные объекта в постоянное хранилище (объект УГО на бумаге и, возможно, другие). Объект находится на бумаге.
        /// </summary>
        public override void Save()
        {
            // Without a net, a new one is created to carry out the save. Save and SaveMe differ
            // only in the last argument they pass to SaveWoObject.
            if (Net == null)
            {
                AcadNet net = AcadNet.NewNet();
                net.SaveWoObject(AcId, this, true);
            }
            else
                Net.SaveWoObject(AcId, this, true);
        }
        /// <summary>
        /// Сохраняет данные объекта в постоянное хранилище (объект УГО на бумаге и, возможно, другие). Объект находится на бумаге.
        /// </summary>
        public override void SaveMe()
        {
            if (Net == null)
            {
                AcadNet net = AcadNet.NewNet();
                net.SaveWoObject(AcId, this, false);
            }
            else
                Net.SaveWoObject(AcId, this, false);
        }
        /// <summary>
        /// Order matters: the net supplies the stored data, Attach then overwrites the
        /// drawing-derived fields from the live object, and Load runs last on the attached node.
        /// </summary>
        internal static AcadNode Open(GlobalId id, AcadNet acadNet)
        {
             
            AcadNode obj = acadNet.LoadWoObject(id) as AcadNode;
            obj.Attach(id);
            obj.Load();             
            return obj;
        }

        /// <summary>
        /// Any exception from the type lookup falls back to the generic label. ToString uses the
        /// same fallback but calls GetTypeText instead of GetTypeName.
        /// </summary>
        public virtual string GetTooltipString()
        {
            try
            {
                string type = ToolwareModule.UgoTypes.GetTypeName(GetType());
                return type;
            }
            catch (Exception)
            {

            }
            return "Объект";
        }
        /// <summary>
        /// Succeeds only for a connector whose list of connection points of all kinds has exactly
        /// one entry. Otherwise it returns false with a default position and index -1. Example: a
        /// connector with points [3] yields cpIndex 3 and that point's position, while one with [0,
        /// 1] yields false.
        /// </summary>
        public bool GetMainCpInfo(out Point3d pos, out int cpIndex)
        {
            pos = new Point3d();
            cpIndex = -1;
            bool ret = false;
            using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();
                if (wo.WoDrive.WoType == WiseObjectType.WO_CONNECTOR)
                {
                    int[] lst = wo.getConnPointList(ConnectionType.CONN_ALL);
                    if (lst.Length == 1)
                    {
                        cpIndex = lst[0];
                        pos = wo.getCpPosition(cpIndex);
                        ret = true;
                    }
                }
                wo.Close();
            }
            return ret;
        }
        /// <summary>
        /// A negative index from the lookup means no connection point at pos, and cpIndex then
        /// stays -1.
        /// </summary>
        public bool GetCpIndexByPosition(Point3d pos, out int cpIndex)
        {
            cpIndex = -1;
            bool ret = false;
            using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();
                int idx = wo.WoLinks.getCpIndexByPosition(pos, ConnectionType.CONN_ALL);
                if (idx >= 0)
                {
                    cpIndex = idx;
                    ret = true;
                }
                wo.Close();
            }
            return ret;
        }
        
        /// <summary>
        /// Вызывается, если нужно установить данные объекта по умолчанию. Объект находится на бумаге.
        /// </summary>
        public virtual void SetDefaultObjectData()
        {
            // Layer defaults are set before height defaults. Both hooks are empty in this class.
            SetDefaultObjectLayer();
            SetDefaultObjectHeight();
        }
        protected virtual void SetDefaultObjectLayer()
        {
        }
        protected virtual void SetDefaultObjectHeight()
        {
        }
        public override string ToString()
        {
            try
            {
                string type = ToolwareModule.UgoTypes.GetTypeText(GetType());
                return type;
            }
            catch (Exception)
            {

            }
            return "Объект";
        }       
        /// <summary>
        /// The base node supplies no note: every out value gets its empty choice and false is
        /// returned. An override with note data fills them and returns true.
        /// </summary>
        public virtual bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType,
                out AcadNoteLineArrow arrowType, out string[] strData)
        {
            noteType = CadNoteTypeList.NO_TYPE;
            arrowType = AcadNoteLineArrow.NO_LINE;
            strData = null;
            return false;
        }



        public GlobalId ComplexOwnerId
        {
            get
            {
                return _complexOwnerId;
            }
            set
            {
                _complexOwnerId = value;
            }
        }

        /// <summary>
        /// Resolved through Net on each read. Returns null when no owner id is set or the node has
        /// no net.
        /// </summary>
        public AcadNode ComplexOwner
        {
            get
            {
                if (_complexOwnerId.IsNull)
                    return null;
                AcadNet net = Net;
                if (net != null)                   
                    return net.OpenObject(_complexOwnerId) as AcadNode;
                return null;
            }
        }



        public void SetUgoRotation(Point3d dir)
        {
            using (IWsWoWrapper wswo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wswo.workWith(AcId);
                wswo.Open();
                wswo.Rotation = dir;
                wswo.Close();
            }
        }
        public Point3d GetUgoRotation()
        {
            Point3d ret;
            using (IWsWoWrapper wswo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wswo.workWith(AcId);
                wswo.Open();
                ret = wswo.Rotation;
                wswo.Close();
            }
            return ret;
        }

        public void Rotate(double angle, Point3d rotAxe)
        {
            using (IWsWoWrapper wswo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wswo.workWith(AcId);
                wswo.Open();
                wswo.rotateElement(angle, rotAxe);
                wswo.Close();
            }
        }

        /// <summary>
        /// Returns an empty id for a node without AcId. Otherwise the wrapper's UgoId is converted
        /// to a handle and combined with this node's paperId, the same way Attach builds the owner
        /// id.
        /// </summary>
        public GlobalId UgoId
        {
            get
            {
                GlobalId ret;
                ret = new GlobalId();
                if (AcId.IsNull)
                    return ret;

                ObjectId id = new ObjectId();

                using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wso.workWith(AcId);
                    wso.Open();
                    id = wso.UgoId;
                    wso.Close();
                    ret.handle = ToolwareModule.AcadServices.WoFactory.GetHandleById(id);
                    ret.paperId = AcId.paperId;
                }
                
                return ret;
            }
        }

        /// <summary>
        /// Ignored for a node without an id.
        /// </summary>
        public void ChangeUgoId(ObjectId newId)
        {
            if (AcId.IsNull)
                return;
            using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wso.workWith(AcId);
                wso.Open();
                wso.UgoId = newId;
                wso.Close();
            }
        }

        /// <summary>
        /// Reads and writes the wrapper's TooltipString directly. Unlike GetTooltipString, it has
        /// no fallback text and no AcId check.
        /// </summary>
        public string Tooltip
        {
            get
            {
                string id;
                using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wso.workWith(AcId);
                    wso.Open();
                    id = wso.TooltipString;
                    wso.Close();
                }

                return id;
            }
            set
            {
                using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wso.workWith(AcId);
                    wso.Open();
                    wso.TooltipString = value;
                    wso.Close();
                }
            }
        }

        public bool IsWoGraphicsVisible 
        {
            get
            {
                bool ret;
                using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wso.workWith(AcId);
                    wso.Open();
                    ret = wso.WoGraphicsVisible;
                    wso.Close();
                }
                
                return ret;
            }
            set
            {
                using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wso.workWith(AcId);
                    wso.Open();
                    wso.WoGraphicsVisible = value;
                    wso.Close();
                }
            }
        }

        public void WoGraphicsClear()
        {
            using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wso.workWith(AcId);
                wso.Open();
                wso.WoGraphicsClear();
                wso.Close();
            }
        }

        public void WoGraphicsAddLine(Point3d pos1, Point3d pos2, string lName, bool isLocalCS)
        {
            using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wso.workWith(AcId);
                wso.Open();
                wso.WoGraphicsAddLine(pos1, pos2, lName, isLocalCS);
                wso.Close();
            }
        }

        public void WoGraphicsAddArc(Point3d center, Point3d normal, double startAngle, double endAngle, double radius, string lName, bool localCS)
        {
            using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wso.workWith(AcId);
                wso.Open();
                wso.WoGraphicsAddArc(center, normal, startAngle, endAngle, radius, lName, localCS);
                wso.Close();
            }
        }

        /// <summary>
        /// The view parts are collected before the wrapper is opened, and nothing changes unless
        /// the wrapper is 3D. Old views are then cleared. For an I3DViewPartsObject node, Show2DUgo
        /// is copied only for element-class objects, and then each view part writes itself into the
        /// wrapper. A 3D node that is not I3DViewPartsObject ends up with its views cleared and
        /// none added.
        /// </summary>
        public virtual void Regen3D()
        {
            I3DViewPartsObject ob = this as I3DViewPartsObject;

            List<IViewPart> vplst = ob != null? ob.Get3DViews():null;
           
            using (IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wso.workWith(AcId);
                wso.Open();
                if (wso.Is3D)
                {
                    wso.ClearViews();
                    if (ob != null)
                    {
                        if (wso.WoClass == ClassType.CLASS_ELEMENT)
                            wso.Show2DUgo = ob.Show2DUgo;
                        foreach (IViewPart vp in vplst)
                            vp.SetViewPart(wso);
                    }
                }
                wso.Close();
            }
        }
        /// <summary>
        /// Returns 1 for a node without an id. The setter ignores a null id and any value of zero
        /// or less. The try/finally disposes the wrapper the same way a using block would.
        /// </summary>
        public double ScaleFactor
        {
            get
            {
                if (AcId.IsNull)
                    return 1;
                double factor = 1;
                IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
                try
                {
                    wso.workWith(AcId);
                    wso.Open();
                    factor = wso.ScaleFactor;
                    wso.Close();
                }
                finally
                {
                    if (wso != null)
                        wso.Dispose();
                }


                return factor;
            }

            set
            {
                if (AcId.IsNull)
                    return;
                if (value <= 0)
                    return;
                IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
                try
                {
                    wso.workWith(AcId);
                    wso.Open();
                    wso.ScaleFactor = value;
                    wso.Close();
                }
                finally
                {
                    if (wso != null)
                        wso.Dispose();
                }
            }
        }
        /// <summary>
        /// Returns "-" for a node without an id, and writes to such a node are ignored.
        /// </summary>
        public string LayerName 
        {
            get
            {
                if (AcId.IsNull)
                    return "-";
                string ret;
                IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
                try
                {
                    wso.workWith(AcId);
                    wso.Open();
                    ret = wso.LayerName;
                    wso.Close();
                }
                finally
                {
                    if (wso != null)
                        wso.Dispose();
                }


                return ret;
            }
            set
            {
                if (AcId.IsNull)
                    return;
                IWsWoWrapper wso = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper();
                try
                {
                    wso.workWith(AcId);
                    wso.Open();
                    wso.LayerName = value;
                    wso.Close();
                }
                finally
                {
                    if (wso != null)
                        wso.Dispose();
                }
            }
        }
        /// <summary>
        /// The property-grid view of the layer. It reads LayerName directly but writes through the
        /// virtual SetAcadLayer, so an override of SetAcadLayer also applies to edits made in the
        /// grid.
        /// </summary>
        [TypeConverter(typeof(ValueListConverter<string>))]
        [PropertyOrder(101)]
        [Property(Text = "Слой", Category = "CAD свойства")]
        public string LayerNameProp
        {
            get
            {
                return LayerName;
            }
            set
            {
                SetAcadLayer(value);
            }
        }
        /// <summary>
        /// For a node with a positive paperId, that paper's database is made current while the
        /// layer list is copied, and it is released in finally even if the copy throws. With
        /// paperId zero or less, the list comes from whatever database is current.
        /// </summary>
        public List<string> LayerNamePropValues
        {
            get
            {
                if (AcId.paperId > 0)
                    ToolwareModule.AcadServices.Database.setDataBase(AcId.paperId);
                List<string> ret = new List<string>();
                try
                {
                    ret.AddRange(ToolwareModule.AcadServices.DrawService.LayerDwgList);
                }
                finally
                {
                    if (AcId.paperId > 0)
                        ToolwareModule.AcadServices.Database.remDataBase();
                }

                return ret;
            }
        }

        /// <summary>
        /// The default only writes LayerName. Overrides can change how a layer is applied.
        /// </summary>
        public virtual void SetAcadLayer(string layerName)
        {
           LayerName = layerName;
        }
        /// <summary>
        /// Returns the contour list held by _areaContours.
        /// </summary>
        List<IAreaContour> IAreaObject.AreaContours
        {
            get
            {
                return _areaContours.Value;
            }
        }
        /// <summary>
        /// Defaults to 1 until Attach copies the wrapper's value.
        /// </summary>
        public double AcadUnitSize
        {
            get
            {
                return _acadUnitSize;
            }
            set
            {
                _acadUnitSize = value;
            }
        }
        /// <summary>
        /// Defaults to 1 until Attach copies the wrapper's value. OnSave divides by it only when it
        /// is positive.
        /// </summary>
        public double PaperScale
        {
            get
            {
                return _paperScale;
            }
            set
            {
                _paperScale = value;
            }
        }
        Point3d IAreaObject.AreaPosition
        {
            get
            {
                return _woPosition;
            }
        }
        bool IAreaObject.IsPosition
        {
            get
            {
                return _isWoPosition;
            }
        }

       
        /// <summary>
        /// Copies Nodes into a new list, so callers can add to or remove from the result without
        /// changing the list that Nodes returns.
        /// </summary>
        public virtual List<Galmeria.Common.Nets.INode> GetSubNodes()
        {
            List<Galmeria.Common.Nets.INode> ret = new List<Galmeria.Common.Nets.INode>();
            ret.AddRange(Nodes);
            return ret;
        }

        #endregion
        public AcadNode()
            : base()
        {
        }

        public const int version = 2;

        /// <summary>
        /// Starts as an empty id, so ComplexOwner returns null until Attach or the setter supplies
        /// an owner.
        /// </summary>
        GlobalId _complexOwnerId = new GlobalId();

        private ClearableList<IAreaContour> _areaContours = new ClearableList<IAreaContour>();

        private double _acadUnitSize = 1;
        private double _paperScale = 1;

        /// <summary>
        /// Filled by Attach. Before that they hold a default point and false.
        /// </summary>
        Point3d _woPosition;
        bool _isWoPosition;
    }
}
