// Stand-in for the CAD core: what the plug-in hands the core to draw, kept in memory without a geometry kernel: the
// data fields registered for each symbol type, the complexes (the parts added to each and their sub-objects), the
// vertices and connection points of connectors, and every drawing call received (ObjectStore.Drawn), so that a caller
// can see them. Solids built by the kernel (boxes, frusta, boolean operations) still throw.
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;

namespace WsAcadWrapper
{
    /// <summary>One drawing call the core received: the object it was for (a complex, or none) and its arguments.</summary>
    public sealed class DrawCall
    {
        public readonly GlobalId Owner;
        public readonly string Name;
        public readonly object[] Args;

        internal DrawCall(GlobalId owner, string name, object[] args) { Owner = owner; Name = name; Args = args; }

        public override string ToString() { return Name + "(" + string.Join(", ", Args) + ")"; }
    }

    /// <summary>
    /// The data record of a wise object, made when the plug-in gives the object its data type: the field values by
    /// name (a field not written yet reads its default), and the arrays of child records by name.
    /// </summary>
    internal sealed class DataRecord : IDoWorker
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly Dictionary<string, List<DataRecord>> _arrays = new Dictionary<string, List<DataRecord>>();

        internal DataRecord(string typeName) { TypeName = typeName; }

        public string TypeName { get; internal set; }
        public int AppId { get { return 0; } }
        public HandleId DoParentId { get; set; }

        public object this[DF_INFO field]
        {
            // An object-id array never written holds no ids.
            get { object value; return _values.TryGetValue(field.Name, out value) ? value : field.Type == DF_Type.T_VIDARRAY ? new System.Collections.ArrayList() : field.DefVal; }
            set { _values[field.Name] = value; }
        }

        private List<DataRecord> Array(string dataName)
        {
            List<DataRecord> array;
            if (!_arrays.TryGetValue(dataName, out array))
                _arrays[dataName] = array = new List<DataRecord>();
            return array;
        }

        public ErrCode addData(string dataType, string dataName, int id)
        {
            List<DataRecord> array = Array(dataName);
            if (id < 0 || id > array.Count)
                return ErrCode.eInvalidIndex;
            array.Insert(id, new DataRecord(dataType));
            return ErrCode.sOK;
        }

        public ErrCode remData(string dataName, int id)
        {
            List<DataRecord> array = Array(dataName);
            if (id < 0 || id >= array.Count)
                return ErrCode.eInvalidIndex;
            array.RemoveAt(id);
            return ErrCode.sOK;
        }

        public IDoWorker getDoDrive(string dataName, int id) { List<DataRecord> array = Array(dataName); return id >= 0 && id < array.Count ? array[id] : null; }
        public int getDataLength(string dataName) { return Array(dataName).Count; }
        public ErrCode remDataArr(string dataName) { Array(dataName).Clear(); return ErrCode.sOK; }

        public bool CopyStruct(IDoWorker doWorker)
        {
            var from = doWorker as DataRecord;
            if (from == null)
                return false;
            TypeName = from.TypeName;
            _values.Clear();
            foreach (var value in from._values)
                _values[value.Key] = value.Value;
            return true;
        }

        // A record keeps no far links of its own: those are the far-link service's.
        public void updateExistingFarLinks() { }
        public GlobalId getFarLink(GlobalId refId) { throw CadHost.Unsupported(); }
        public GlobalId getRefObjectId(GlobalId refId) { throw CadHost.Unsupported(); }
    }

    /// <summary>A connection point of an object: where it is, its kind, the plug-in's index for it and its link limit.</summary>
    internal sealed class CadConnectionPoint
    {
        public Point3d Position;
        public ConnectionType Type;
        public int UserIndex;
        public int Limit;
    }

    public sealed partial class ObjectStore
    {
        /// <summary>The drawing calls received, in order.</summary>
        public readonly List<DrawCall> Drawn = new List<DrawCall>();

        internal void Draw(GlobalId owner, string name, params object[] args) { Drawn.Add(new DrawCall(owner, name, args)); }
    }

    /// <summary>The data fields of each symbol type, as the plug-in registers them by the type's name.</summary>
    internal sealed partial class DataFieldRegisterService
    {
        private readonly Dictionary<string, Tuple<DF_INFO[], int>> _names = new Dictionary<string, Tuple<DF_INFO[], int>>();

        ErrCode IDataFieldRegisterService.registerNames(string name, DF_INFO[] fields, int version)
        {
            _names[name] = Tuple.Create(fields, version);
            return ErrCode.sOK;
        }

        ErrCode IDataFieldRegisterService.unregisterNames(string name) { return _names.Remove(name) ? ErrCode.sOK : ErrCode.eNotFound; }
        DF_INFO[] IDataFieldRegisterService.getRegisteredNames(string name) { return _names.ContainsKey(name) ? _names[name].Item1 : null; }
        int IDataFieldRegisterService.getDOCIDVersionId(string name) { return _names.ContainsKey(name) ? _names[name].Item2 : -1; }
        bool IDataFieldRegisterService.isName(string name) { return _names.ContainsKey(name); }
    }

    /// <summary>
    /// The symbol files the plug-in adds. Their symbols are blocks of drawing files, which the stand-in does not read:
    /// the symbol list stays empty.
    /// </summary>
    internal sealed partial class UgoService
    {
        private readonly List<string> _files = new List<string>();

        ErrCode IUgoService.addUgoFile(string fName) { if (!_files.Contains(fName)) _files.Add(fName); return ErrCode.sOK; }
        ErrCode IUgoService.remUgoFile(string fName) { return _files.Remove(fName) ? ErrCode.sOK : ErrCode.eNotFound; }
        string[] IUgoService.getUgoFiles() { return _files.ToArray(); }
        ErrCode IUgoService.reloadUgoBase() { return ErrCode.sOK; }
        WoUgoData[] IUgoService.getUgoList() { return new WoUgoData[0]; }
    }

    /// <summary>The complex drawing settings, reset before a new run; each call is kept in the drawing calls.</summary>
    internal sealed partial class DrawService
    {
        private readonly ObjectStore _store;
        private Galmeria.Utils.CwColor _complexColor;
        private int _complexLineWeight;

        internal DrawService(ObjectStore store) { _store = store; }

        void IAcadDrawService.complexSetLineWeight(int weight) { _complexLineWeight = weight; _store.Draw(GlobalId.Null, "complexSetLineWeight", weight); }
        void IAcadDrawService.complexSetColor(Galmeria.Utils.CwColor color) { _complexColor = color; _store.Draw(GlobalId.Null, "complexSetColor", color); }

        void IAcadDrawService.complexReset()
        {
            _complexColor = default(Galmeria.Utils.CwColor);
            _complexLineWeight = 0;
            _store.Draw(GlobalId.Null, "complexReset");
        }
    }

    internal sealed partial class WsWoWrapper
    {
        private List<T> List<T>(string name)
        {
            object value;
            if (!Current.Properties.TryGetValue(name, out value))
                Current.Properties[name] = value = new List<T>();
            return (List<T>)value;
        }

        private List<Point3d> Vertices { get { return List<Point3d>("Vertices"); } }
        private List<CadConnectionPoint> ConnectionPoints { get { return List<CadConnectionPoint>("ConnectionPoints"); } }

        /// <summary>A part drawn into the open complex: kept with the complex and among the drawing calls.</summary>
        private ErrCode AddPart(string name, params object[] args)
        {
            var call = new DrawCall(Current.Id, name, args);
            List<DrawCall>("ComplexParts").Add(call);
            _store.Drawn.Add(call);
            return ErrCode.sOK;
        }

        void IWoWorker.SetDataType(string type) { Set("DataRecord", new DataRecord(type)); }

        void IWoWorker.ChangeDataType(string type)
        {
            var record = Get<DataRecord>("DataRecord");
            if (record == null)
                Set("DataRecord", new DataRecord(type));
            else
                record.TypeName = type;
        }

        void IWsWoWrapper.initComplexCreate()
        {
            List<DrawCall>("ComplexParts").Clear();
            List<ObjectId>("ComplexObjects").Clear();
        }

        // The parts are kept relative to the complex's centre: there are no cells to lay out without a kernel.
        void IWsWoWrapper.processComplexMove() { }

        ObjectId[] IWsWoWrapper.getComplexObjList() { return List<ObjectId>("ComplexObjects").ToArray(); }
        /// <summary>The object's own graphics (its "WoGraphics"): kept with the object and among the drawing calls.</summary>
        void IWsWoWrapper.WoGraphicsClear() { List<DrawCall>("WoGraphics").Clear(); _store.Draw(Current.Id, "WoGraphicsClear"); }

        void IWsWoWrapper.WoGraphicsAddLine(Point3d pos1, Point3d pos2, string lName, bool localCS)
        {
            var call = new DrawCall(Current.Id, "WoGraphicsAddLine", new object[] { pos1, pos2, lName, localCS });
            List<DrawCall>("WoGraphics").Add(call);
            _store.Drawn.Add(call);
        }

        void IWsWoWrapper.WoGraphicsAddArc(Point3d center, Point3d normal, double startAngle, double endAngle, double radius, string lName, bool localCS)
        {
            var call = new DrawCall(Current.Id, "WoGraphicsAddArc", new object[] { center, normal, startAngle, endAngle, radius, lName, localCS });
            List<DrawCall>("WoGraphics").Add(call);
            _store.Drawn.Add(call);
        }

        // Without a kernel the parts are not turned: the rotations are kept among the drawing calls.
        void IWsWoWrapper.ComplexRotate(Point3d direction) { _store.Draw(Current.Id, "ComplexRotate", direction); }
        void IWsWoWrapper.ComplexRotate(double angle, Point3d rotAxe) { _store.Draw(Current.Id, "ComplexRotate", angle, rotAxe); }

        ErrCode IWsWoWrapper.addObjectToComplex(ObjectId objId) { List<ObjectId>("ComplexObjects").Add(objId); return AddPart("addObjectToComplex", objId.objId); }
        ErrCode IWsWoWrapper.remObjectFromComplex(ObjectId objId) { return List<ObjectId>("ComplexObjects").Remove(objId) ? ErrCode.sOK : ErrCode.eNotFound; }
        ErrCode IWsWoWrapper.addLineToComplex(Point3d sPoint, Point3d ePoint) { return AddPart("addLineToComplex", sPoint, ePoint); }
        ErrCode IWsWoWrapper.addHatchToComplex(Point3d[] pnts) { return AddPart("addHatchToComplex", (object)pnts); }
        ErrCode IWsWoWrapper.addArcToComplex(Point3d center, double radius, double startAngle, double endAngle) { return AddPart("addArcToComplex", center, radius, startAngle, endAngle); }
        ErrCode IWsWoWrapper.addCircleToComplex(Point3d center, double radius, Point3d normal) { return AddPart("addCircleToComplex", center, radius, normal); }
        ErrCode IWsWoWrapper.addEllipseToComplex(Point3d center, Point3d normal, Point3d majorAxis, double radiusRatio) { return AddPart("addEllipseToComplex", center, normal, majorAxis, radiusRatio); }
        ErrCode IWsWoWrapper.addTextToComplex(Point3d pos, Point3d direction, string text, string fontName, double fontHeight) { return AddPart("addTextToComplex", pos, direction, text, fontName, fontHeight); }
        ErrCode IWsWoWrapper.addBlockReferenceToComplex(string blockName, Point3d center) { return AddPart("addBlockReferenceToComplex", blockName, center); }
        ErrCode IWsWoWrapper.addBoxToComplex(Point3d pos, double xLen, double yLen, double zLen) { return AddPart("addBoxToComplex", pos, xLen, yLen, zLen); }
        ErrCode IWsWoWrapper.addSphereToComplex(Point3d pos, double radius) { return AddPart("addSphereToComplex", pos, radius); }

        // A connector's vertices, and the connection points on them.
        Point3d IConnector.this[int index] { get { return Vertices[index]; } set { Vertices[index] = value; } }
        int IConnector.Count { get { return Vertices.Count; } }
        int IConnector.Add(Point3d point) { Vertices.Add(point); return Vertices.Count - 1; }
        void IConnector.Insert(int index, Point3d vertex) { Vertices.Insert(index, vertex); }
        void IConnector.RemoveAt(int index) { Vertices.RemoveAt(index); }

        int IConnection.addConnectionPoint(Point3d point, ConnectionType type, int idUser, int linkLimit)
        {
            ConnectionPoints.Add(new CadConnectionPoint { Position = point, Type = type, UserIndex = idUser, Limit = linkLimit });
            return ConnectionPoints.Count - 1;
        }

        void IConnection.remConnectionPoint(int index) { ConnectionPoints.RemoveAt(index); }

        int[] IConnection.getConnPointList(ConnectionType type)
        {
            return Enumerable.Range(0, ConnectionPoints.Count).Where(i => type == ConnectionType.CONN_ALL || ConnectionPoints[i].Type == type).ToArray();
        }

        int IConnection.getCpIndexByUserIndex(int index, ConnectionType type) { return ConnectionPoints.FindIndex(c => c.UserIndex == index && (type == ConnectionType.CONN_ALL || c.Type == type)); }
        int IConnection.getCpIndexByPosition(Point3d point, ConnectionType type) { return ConnectionPoints.FindIndex(c => c.Position == point && (type == ConnectionType.CONN_ALL || c.Type == type)); }
        int IConnection.getUserIndexByCpIndex(int id) { return ConnectionPoints[id].UserIndex; }
        Point3d IConnection.getCpPosition(int id) { return ConnectionPoints[id].Position; }
        void IConnection.setCpPosition(int id, Point3d pos) { ConnectionPoints[id].Position = pos; }
        int IConnection.getCpLimit(int id) { return ConnectionPoints[id].Limit; }
        void IConnection.setCpLimit(int id, int limit) { ConnectionPoints[id].Limit = limit; }
        ConnectionType IConnection.getType(int id) { return ConnectionPoints[id].Type; }

        /// <summary>The connector's vertices; between two connection points, the vertices from the one to the other.</summary>
        Point3d[] IWsWoWrapper.get_ConnPointArray() { return Vertices.ToArray(); }

        Point3d[] IWsWoWrapper.get_ConnPointArray(int fCpInd, int sCpInd)
        {
            int first = Vertices.IndexOf(ConnectionPoints[fCpInd].Position);
            int second = Vertices.IndexOf(ConnectionPoints[sCpInd].Position);
            if (first < 0 || second < 0)
                return new Point3d[0];
            IEnumerable<Point3d> run = Vertices.Skip(Math.Min(first, second)).Take(Math.Abs(second - first) + 1);
            return (first <= second ? run : run.Reverse()).ToArray();
        }
    }
}
