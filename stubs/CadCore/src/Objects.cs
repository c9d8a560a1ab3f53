// Stand-in for the CAD core: the wise objects of the drawings, kept by GlobalId with their properties, the
// wrapper that the plug-in opens them through, the notes attached to them, and the vector math and text styles the
// plug-in asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;

namespace WsAcadWrapper
{
    /// <summary>One wise object: its ids, type and the properties set on it.</summary>
    public sealed class CadObject
    {
        public GlobalId Id;
        public ObjectId ObjId;
        public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
    }

    /// <summary>The objects of all papers, by GlobalId.</summary>
    public sealed partial class ObjectStore
    {
        private readonly Dictionary<GlobalId, CadObject> _objects = new Dictionary<GlobalId, CadObject>();
        private uint _lastHandle;

        public ICollection<CadObject> All { get { return _objects.Values; } }

        /// <summary>A new object on the paper, with the next free handle.</summary>
        public CadObject Add(int paperId, WiseObjectType type, ClassType classType)
        {
            var obj = new CadObject { Id = new GlobalId { handle = new HandleId { low = ++_lastHandle }, paperId = paperId } };
            obj.ObjId = ToObjectId(obj.Id.handle);
            obj.Properties["WoType"] = type;
            obj.Properties["WoClass"] = classType;
            _objects.Add(obj.Id, obj);
            return obj;
        }

        public CadObject Find(GlobalId id) { CadObject obj; return _objects.TryGetValue(id, out obj) ? obj : null; }
        public CadObject Find(ObjectId id) { return _objects.Values.FirstOrDefault(o => o.ObjId.objId == id.objId); }
        public bool Remove(GlobalId id) { return _objects.Remove(id); }

        internal static ObjectId ToObjectId(HandleId handle) { return new ObjectId { objId = ((long)handle.high << 32) | handle.low }; }
        internal static HandleId ToHandle(ObjectId id) { return new HandleId { high = (uint)(id.objId >> 32), low = (uint)id.objId }; }
    }

    internal sealed partial class WoFactoryService
    {
        private readonly ObjectStore _store;
        private readonly PaperList _project;

        internal WoFactoryService(ObjectStore store, PaperList project) { _store = store; _project = project; }

        IWsWoWrapper IWoFactory.NewWsWoWrapper() { return new WsWoWrapper(_store, _project); }
        IWsDoWrapper IWoFactory.NewWsDoWrapper() { return new WsDoWrapper(_store, _project); }
        ObjectId IWoFactory.GetIdByHandle(HandleId handle) { return ObjectStore.ToObjectId(handle); }
        HandleId IWoFactory.GetHandleById(ObjectId handle) { return ObjectStore.ToHandle(handle); }

        GlobalId IWoFactory.GetGlobalIdForObjectId(ObjectId id)
        {
            var obj = _store.Find(id);
            return obj != null ? obj.Id : new GlobalId { handle = ObjectStore.ToHandle(id), paperId = _project.CurrentPaperId };
        }

        bool IWoFactory.IsWiseObject(GlobalId id) { var obj = _store.Find(id); return obj != null && !ObjectStore.IsData(obj); }
        bool IWoFactory.IsDataObject(GlobalId id) { var obj = _store.Find(id); return obj != null && ObjectStore.IsData(obj); }
    }

    /// <summary>Opens one object of the store at a time; its plain properties read and write the object's bag.</summary>
    internal sealed partial class WsWoWrapper
    {
        private readonly ObjectStore _store;
        private readonly PaperList _project;
        private CadObject _obj;

        internal WsWoWrapper(ObjectStore store, PaperList project) { _store = store; _project = project; }

        private static Exception Unsupported() { return CadHost.Unsupported(); }

        private CadObject Current
        {
            get
            {
                if (_obj == null)
                    throw new InvalidOperationException("No object is open");
                return _obj;
            }
        }

        private T Get<T>(string name)
        {
            object value;
            return Current.Properties.TryGetValue(name, out value) ? (T)value : default(T);
        }

        private void Set(string name, object value) { Current.Properties[name] = value; }

        GlobalId IWoWrapper.GlbId { get { return _obj == null ? GlobalId.Null : _obj.Id; } }
        ObjectId IWoWrapper.ObjId { get { return _obj == null ? ObjectId.Null : _obj.ObjId; } }
        IWoWorker IWoWrapper.WoDrive { get { return this; } }
        // The data record the plug-in made by giving the object its data type; an object without one gives none.
        IDoWorker IWoWrapper.DoDrive { get { return _obj == null ? null : Get<DataRecord>("DataRecord"); } }
        IConnection IWoWrapper.WoLinks { get { return this; } }
        IConnector IWoWrapper.Connector { get { return this; } }
        IElement IWoWrapper.Element { get { return this; } }
        INode IWoWrapper.Node { get { return this; } }

        ErrCode IWoWrapper.Create(WiseObjectType type, ClassType classType, int depId, ObjectId viewId, ObjectId ownerId)
        {
            _obj = _store.Add(_project.CurrentPaperId, type, classType);
            Set("ObjectDepositId", depId);
            Set("UgoId", viewId);
            Set("ComplexOwner", ownerId);
            return ErrCode.sOK;
        }

        ErrCode IWoWrapper.Delete() { return ((IWsWoWrapper)this).Delete(Current.Id); }
        ErrCode IWoWrapper.Delete(ObjectId id) { var obj = _store.Find(id); return obj == null ? ErrCode.eNotFound : ((IWsWoWrapper)this).Delete(obj.Id); }
        ErrCode IWoWrapper.Draw(ObjectId id) { throw Unsupported(); }
        ErrCode IWoWrapper.Open(ObjectId id) { _obj = _store.Find(id); return _obj == null ? ErrCode.eNotFound : ErrCode.sOK; }
        // The wrapper keeps working with the object it closes: Open() opens it again.
        ErrCode IWoWrapper.Close() { return _obj == null ? ErrCode.eNotFound : ErrCode.sOK; }

        void IWsWoWrapper.workWith(GlobalId id) { _obj = _store.Find(id); }
        // The insertion point is the object's CadPosition, where one was set.
        Point3d IWsWoWrapper.getWoPosition(ref bool isPos)
        {
            object position;
            isPos = Current.Properties.TryGetValue("CadPosition", out position);
            return isPos ? (Point3d)position : new Point3d();
        }

        bool IWsWoWrapper.isNode() { return Get<WiseObjectType>("WoType") == WiseObjectType.WO_NODE; }
        ErrCode IWsWoWrapper.Open() { return _obj != null && _store.Find(_obj.Id) == _obj ? ErrCode.sOK : ErrCode.eNotFound; }

        ErrCode IWsWoWrapper.Delete(GlobalId id)
        {
            if (!_store.Remove(id))
                return ErrCode.eNotFound;
            if (_obj != null && _obj.Id == id)
                _obj = null;
            return ErrCode.sOK;
        }

        void IDisposable.Dispose() { _obj = null; }
    }

    internal sealed partial class FarLinkService
    {
        private readonly ObjectStore _store;

        internal FarLinkService(ObjectStore store) { _store = store; }

        private static Exception Unsupported() { return CadHost.Unsupported(); }

        bool IFarLinkService.isObjectAlive(GlobalId objId) { return _store.Find(objId) != null; }
    }

    /// <summary>The notes attached to objects: each a wise attribute object on its object's paper, with what it was given.</summary>
    internal sealed partial class TextNoteService
    {
        private readonly ObjectStore _store;

        internal TextNoteService(ObjectStore store) { _store = store; }

        GlobalId[] IAcadTextNoteService.getObjectNotes(GlobalId objId)
        {
            return _store.All.Where(o => o.Properties.ContainsKey("NoteOwner") && (GlobalId)o.Properties["NoteOwner"] == objId)
                .Select(o => o.Id).OrderBy(id => id.handle.low).ToArray();
        }

        GlobalId IAcadTextNoteService.addNoteToObject(GlobalId objId, CadNoteTypeList noteType, string noteDataType, AcadNoteLineArrow arrowType, string[] data)
        {
            if (_store.Find(objId) == null)
                return GlobalId.Null;
            CadObject note = _store.Add(objId.paperId, WiseObjectType.WO_ATTRIBUTE, ClassType.CLASS_ATTRIBUTE);
            note.Properties["NoteOwner"] = objId;
            note.Properties["NoteType"] = noteType;
            note.Properties["NoteDataType"] = noteDataType;
            note.Properties["NoteArrow"] = arrowType;
            note.Properties["NoteData"] = data;
            return note.Id;
        }
    }

    internal sealed partial class WoLinkerService
    {
        private static Exception Unsupported() { return CadHost.Unsupported(); }

        // The stand-in queues no host events: there is nothing to hand on when the plug-in asks.
        void IAcadWoLinker.checkEvents() { }
        void IAcadWoLinker.commandEnded() { }
    }

    /// <summary>Plain vector math over Point3d; what needs the curve kernel throws.</summary>
    internal sealed partial class MathService
    {
        private const double Tolerance = 1e-9;

        private static Exception Unsupported() { return CadHost.Unsupported(); }
        private static double Dot(Point3d a, Point3d b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
        private static Point3d Cross(Point3d a, Point3d b) { return new Point3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X); }
        private static double Length(Point3d a) { return Math.Sqrt(Dot(a, a)); }

        bool IMathService.isPointOnLine(Point3d pickPoint, Point3d pnt1, Point3d pnt2)
        {
            Point3d line = pnt2 - pnt1, toPick = pickPoint - pnt1;
            double t = Dot(toPick, line) / Dot(line, line);
            return Length(Cross(line, toPick)) <= Tolerance * Length(line) && t >= -Tolerance && t <= 1 + Tolerance;
        }

        bool IMathService.isCodirectional(Point3d vec1, Point3d vec2) { return ((IMathService)this).isParallel(vec1, vec2) && Dot(vec1, vec2) > 0; }

        double IMathService.angleToVector(Point3d vec1, Point3d vec2)
        {
            double cos = Dot(vec1, vec2) / (Length(vec1) * Length(vec2));
            return Math.Acos(Math.Max(-1, Math.Min(1, cos)));
        }

        double IMathService.angleToVector(Point3d vec1, Point3d vec2, Point3d refVec)
        {
            double angle = ((IMathService)this).angleToVector(vec1, vec2);
            return Dot(Cross(vec1, vec2), refVec) < 0 ? 2 * Math.PI - angle : angle;
        }

        bool IMathService.isParallel(Point3d vec1, Point3d vec2) { return Length(Cross(vec1, vec2)) <= Tolerance * Length(vec1) * Length(vec2); }
        bool IMathService.isPerpendicular(Point3d vec1, Point3d vec2) { return Math.Abs(Dot(vec1, vec2)) <= Tolerance * Length(vec1) * Length(vec2); }

        Point3d IMathService.rotateBy(Point3d pnt, double angle, Point3d axis)
        {
            // Rodrigues' rotation about an axis through the origin.
            Point3d k = (1 / Length(axis)) * axis;
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            return cos * pnt + sin * Cross(k, pnt) + (Dot(k, pnt) * (1 - cos)) * k;
        }
    }

    /// <summary>The text styles of the current drawing and of the style database, and the saved settings.</summary>
    internal sealed partial class TextStylesMgrService
    {
        private readonly List<string> _docStyles = new List<string> { "Standard" };
        private readonly List<string> _dbStyles = new List<string> { "Standard" };
        private List<TextStyleSettingsRecord> _settings = new List<TextStyleSettingsRecord>();

        private static Exception Unsupported() { return CadHost.Unsupported(); }

        private static bool Copy(string name, List<string> from, List<string> to)
        {
            if (!from.Contains(name))
                return false;
            if (!to.Contains(name))
                to.Add(name);
            return true;
        }

        bool ITextStylesMgr.CloneTextStyleFromDb(string textStyleName) { return Copy(textStyleName, _dbStyles, _docStyles); }
        bool ITextStylesMgr.CloneTextStyleToDb(string textStyleName) { return Copy(textStyleName, _docStyles, _dbStyles); }
        bool ITextStylesMgr.DeleteTextStyleFromDb(string styleName) { return _dbStyles.Remove(styleName); }
        string[] ITextStylesMgr.GetCurDocTextStyles() { return _docStyles.ToArray(); }
        string[] ITextStylesMgr.GetDbTextStyles() { return _dbStyles.ToArray(); }
        List<TextStyleSettingsRecord> ITextStylesMgr.LoadTextSettings() { return _settings.ToList(); }
        void ITextStylesMgr.SaveTextSettings(List<TextStyleSettingsRecord> recList) { _settings = recList.ToList(); }
    }
}
