// Stand-in for the CAD core: the data objects of the drawings (objects with a data record and no graphics, such as
// the canals of a trace), kept in the store beside the wise objects, and the wrapper the plug-in opens them through.
using System;
using Galmeria.Acad;

namespace WsAcadWrapper
{
    public sealed partial class ObjectStore
    {
        /// <summary>A new data object of the type on the paper, with the next free handle.</summary>
        public CadObject AddData(int paperId, string typeName)
        {
            var obj = new CadObject { Id = new GlobalId { handle = new HandleId { low = ++_lastHandle }, paperId = paperId } };
            obj.ObjId = ToObjectId(obj.Id.handle);
            obj.Properties["DataRecord"] = new DataRecord(typeName);
            obj.Properties["DataObject"] = true;
            _objects.Add(obj.Id, obj);
            return obj;
        }

        internal static bool IsData(CadObject obj) { return obj.Properties.ContainsKey("DataObject"); }
    }

    /// <summary>Opens one data object of the store at a time; its record is the object's data record.</summary>
    internal sealed partial class WsDoWrapper : IWsDoWrapper
    {
        private readonly ObjectStore _store;
        private readonly PaperList _project;
        private CadObject _obj;

        internal WsDoWrapper(ObjectStore store, PaperList project) { _store = store; _project = project; }

        private IDoWorker Record
        {
            get
            {
                if (_obj == null)
                    throw new InvalidOperationException("No data object is open");
                return (IDoWorker)_obj.Properties["DataRecord"];
            }
        }

        private CadObject Find(GlobalId id) { var obj = _store.Find(id); return obj != null && ObjectStore.IsData(obj) ? obj : null; }

        GlobalId IWsDoWrapper.GlbId { get { return _obj == null ? GlobalId.Null : _obj.Id; } }
        void IWsDoWrapper.workWith(GlobalId id) { _obj = Find(id); }
        ErrCode IWsDoWrapper.Delete(GlobalId id) { return Find(id) != null && _store.Remove(id) ? ErrCode.sOK : ErrCode.eNotFound; }
        ErrCode IWsDoWrapper.Open() { return _obj != null && _store.Find(_obj.Id) == _obj ? ErrCode.sOK : ErrCode.eNotFound; }
        ObjectId IDoWrapper.Id { get { return _obj == null ? ObjectId.Null : _obj.ObjId; } }
        IDoWorker IDoWrapper.DoDrive { get { return _obj == null ? null : Record; } }

        ErrCode IDoWrapper.Create(string typeName, string doName, string depName)
        {
            _obj = _store.AddData(_project.CurrentPaperId, typeName);
            return ErrCode.sOK;
        }

        ErrCode IDoWrapper.Delete() { return _obj == null ? ErrCode.eNotFound : ((IWsDoWrapper)this).Delete(_obj.Id); }
        ErrCode IDoWrapper.Delete(ObjectId id) { var obj = _store.Find(id); return obj == null ? ErrCode.eNotFound : ((IWsDoWrapper)this).Delete(obj.Id); }

        ErrCode IDoWrapper.Open(ObjectId id)
        {
            var obj = _store.Find(id);
            _obj = obj != null && ObjectStore.IsData(obj) ? obj : null;
            return _obj == null ? ErrCode.eNotFound : ErrCode.sOK;
        }

        // The wrapper keeps working with the object it closes.
        ErrCode IDoWrapper.Close() { return _obj == null ? ErrCode.eNotFound : ErrCode.sOK; }

        object IDoWorker.this[DF_INFO field] { get { return Record[field]; } set { Record[field] = value; } }
        int IDoWorker.AppId { get { return Record.AppId; } }
        string IDoWorker.TypeName { get { return Record.TypeName; } }
        HandleId IDoWorker.DoParentId { get { return Record.DoParentId; } set { Record.DoParentId = value; } }
        bool IDoWorker.CopyStruct(IDoWorker doWorker) { return Record.CopyStruct(doWorker); }
        ErrCode IDoWorker.addData(string dataType, string dataName, int id) { return Record.addData(dataType, dataName, id); }
        ErrCode IDoWorker.remData(string dataName, int id) { return Record.remData(dataName, id); }
        IDoWorker IDoWorker.getDoDrive(string dataName, int id) { return Record.getDoDrive(dataName, id); }
        int IDoWorker.getDataLength(string dataName) { return Record.getDataLength(dataName); }
        ErrCode IDoWorker.remDataArr(string dataName) { return Record.remDataArr(dataName); }
        GlobalId IDoWorker.getFarLink(GlobalId refId) { return Record.getFarLink(refId); }
        void IDoWorker.updateExistingFarLinks() { Record.updateExistingFarLinks(); }
        GlobalId IDoWorker.getRefObjectId(GlobalId refId) { return Record.getRefObjectId(refId); }
    }
}
