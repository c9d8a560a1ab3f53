/*
 * Keeps a two-way link between a slave object and its master: each slave holds one AcadObjectRef
 * to its master, and each master holds a list of AcadObjectRef entries for its slaves. There are
 * two sets of public calls. One takes live objects and relies on each reference's cached
 * RefObject. The other takes GlobalId values and opens objects through the net where it needs
 * them. The object-based calls go through the slave's SetMaster, which detaches it from the old
 * master and calls the new master's private add, so both sides change in one step. Changes call
 * Modify and raise events, followed by overridable hooks.
 */
using System;
using System.Collections.Generic;
using Galmeria.Platform;
using System.Windows.Controls;
using System.Windows;
using System.Collections;

namespace Galmeria.Acad
{  
    [Serializable]
    public abstract class AcadMasterSlaveObject :AcadObject,IAcadMasterSlaveObject
    {
        public const int version = 2;
        /// <summary>
        /// Used on the master side: one entry per slave, matched by the slave's AcId, and
        /// getSlaveIndex keeps duplicates out. SlaveList exposes this same list, so changes made
        /// through it skip Modify and the events.
        /// </summary>
        private List<AcadObjectRef> _slaveList = new List<AcadObjectRef>();
        public AcadMasterSlaveObject()
            : base()
        {
            // The master reference is created for every instance, masters included, so the getters
            // and SetMaster can use _master without a null check.
            _master = new AcadObjectRef(this);           
        }

        /// <summary>
        /// Resolves a GlobalId through this object's Net and returns null when the result is not an
        /// AcadMasterSlaveObject.
        /// </summary>
        private AcadMasterSlaveObject Open(GlobalId id)
        {
            return AcadObject.OpenObject(id, this.Net) as AcadMasterSlaveObject;
        }
        /// <summary>
        /// Deleting the object runs RemoveAll, which clears the master link of each slave whose
        /// object is cached in the list.
        /// </summary>
        protected override void OnDelete()
        {
            RemoveAll();
        }
        public bool IsMaster
        {
            get { return _isMaster; }
        }
        public bool IsSlave
        {
            get { return _isSlave; }
        }

        /// <summary>
        /// The setter goes through SetMaster(object), which does nothing unless this object
        /// IsSlave.
        /// </summary>
        public AcadMasterSlaveObject Master
        {
            get
            {
                return _master.RefObject as AcadMasterSlaveObject;
            }
            set
            {
                SetMaster(value);
            }
        }
        /// <summary>
        /// Changes only this object's own master reference and raises the master-changed events. It
        /// does not check IsSlave and does not touch any master's slave list, so
        /// AddSlave(GlobalId), RemoveSlave(GlobalId) and RemoveAll update the list themselves.
        /// </summary>
        private AcadMasterSlaveObject MasterPrivate
        {
            get
            {
                return _master.RefObject as AcadMasterSlaveObject;
            }
            set
            {
                // A null master is stored as an empty GlobalId, so MasterId and the IsNull checks
                // read it as unset.
                if (value == null)
                {
                    _master.AcId = new GlobalId();
                    _master.RefObject = null;
                }
                else
                {
                    _master.AcId = value.AcId;
                    _master.RefObject = value;
                }
                
                OnChangeMasterEvent();
            }
        }
        /// <summary>
        /// Only a slave can change its master. The old master is detached only through the cached
        /// RefObject, so if that is null the old master's list keeps its entry. Example: A.Master =
        /// B, with A previously under C, removes A from C's list, adds it to B's, then raises A's
        /// events. If B is not a master, A still points at B but B's list stays unchanged.
        /// </summary>
        private void SetMaster(AcadMasterSlaveObject master)
        {
            if (!_isSlave)
                return;

            AcadMasterSlaveObject currMaster;

            GlobalId gidMaster = _master.AcId;
            if (!gidMaster.IsNull)
            {
                currMaster = _master.RefObject as AcadMasterSlaveObject;
                
                if(currMaster !=null)
                    currMaster.RemoveSlavePrivate(this);

                _master.AcId = new GlobalId();
                _master.RefObject = null;
               }
            
            if (master != null)
            {
                _master.AcId = master.AcId;              
                _master.RefObject = master;

                master.AddSlavePrivate(this);
            }
            
            Modify();
            OnChangeMasterEvent();
        }

        /// <summary>
        /// Called by the slave that is being re-pointed. It drops only the list entry, because the
        /// slave is already changing its own reference.
        /// </summary>
        private void RemoveSlavePrivate(AcadMasterSlaveObject slaveObj)
        {
            if (slaveObj.AcId.IsNull || !IsMaster)
                return;
            int index = getSlaveIndex(slaveObj.AcId);
            if (index == -1)
                return;

            _slaveList.RemoveAt(index);
            Modify();
            OnRemoveSlaveEvent(slaveObj);
        }
        /// <summary>
        /// Adds an entry that caches the live slave. It ignores a null slave, a slave without an
        /// id, a duplicate, and any call made when this object is not a master.
        /// </summary>
        private void AddSlavePrivate(AcadMasterSlaveObject slaveObj)
        {
            if (slaveObj == null) return;

            if (slaveObj.AcId.IsNull || !IsMaster) return;

            int index = getSlaveIndex(slaveObj.AcId);
            if (index != -1)
                return;
            AcadObjectRef sr = new AcadObjectRef(this, _slaveList);
            sr.AcId = slaveObj.AcId;
            sr.RefObject = slaveObj;
            _slaveList.Add(sr);
            Modify();
            OnAppendSlaveEvent(slaveObj);
        }    


        /// <summary>
        /// Clearing the slave's Master calls back into RemoveSlavePrivate, so the index is looked
        /// up again. The direct removal covers slaves whose cached master is not this object or
        /// that are not slaves, since their SetMaster never reaches this list.
        /// </summary>
        public void RemoveSlave(AcadMasterSlaveObject slaveObj)
        {
            if (slaveObj == null) return;

            if (slaveObj.AcId.IsNull || !IsMaster) return;

            int index = getSlaveIndex(slaveObj.AcId);
            if (index == -1)
                return;
            slaveObj.Master = null;
            index = getSlaveIndex(slaveObj.AcId);
            if (index != -1)
            {
                _slaveList.RemoveAt(index);
                OnRemoveSlaveEvent(slaveObj);
            }
            Modify();
        }
        /// <summary>
        /// Adds only through the slave's Master setter, so nothing is added when the slave is not
        /// IsSlave.
        /// </summary>
        public void AddSlave(AcadMasterSlaveObject slaveObj)
        {
            if (slaveObj == null) return;

            if (slaveObj.AcId.IsNull || !IsMaster) return;

            int index = getSlaveIndex(slaveObj.AcId);
            if (index != -1)
                return;
            slaveObj.Master = this;            
        }

        public List<AcadObjectRef> SlaveList
        {
            get { return _slaveList; }
        }
       
      
        /// <summary>
        /// Reads as an empty id for a non-slave even if _master holds one. The setter takes the
        /// id-based path, which opens objects through the net.
        /// </summary>
        public GlobalId MasterId
        {
            get{
                if(!_isSlave)
                   return new GlobalId();

                return _master.AcId;
            }
            set
            {
                SetMaster(value);
            }
        }        
        /// <summary>
        /// Works like SetMaster(object) but by id: the old and new masters are opened through Net
        /// instead of using cached objects, and the cached RefObject is left null. It ends with
        /// only the OnChangeMaster hook, so OnMasterSet and OnObjectChanged are not raised here.
        /// </summary>
        protected void SetMaster(GlobalId id)
        {
            if (!_isSlave)
                return;

            AcadMasterSlaveObject currMaster,newMaster;

            GlobalId gidMaster = _master.AcId;
            if (!gidMaster.IsNull)
            {
                currMaster = Open(gidMaster);
                if (currMaster != null)
                    currMaster.RemoveSlavePrivate(this);
            }
            _master.AcId = id;
            _master.RefObject = null;

            if (!_master.AcId.IsNull)
            {
                newMaster = Open(id);
                newMaster.AddSlavePrivate(this);
            }
            

            Modify();
            OnChangeMaster();
        }

        /// <summary>
        /// Unlike AddSlave(object), this does not check IsMaster; the entry stores the cached
        /// object, so RemoveAll and RemoveSlave(GlobalId) later clear the slave's master.
        /// </summary>
        public void AddSlave(GlobalId id)
        {
            if (id.IsNull)
                return;

            int index = getSlaveIndex(id);
            if (index != -1)
                return;

            AcadMasterSlaveObject slaveObj = Open(id);
            if (slaveObj == null)
                return;
            // MasterPrivate sets only the slave's side and does not check the slave's IsSlave, so
            // the entry is added here by hand.
            slaveObj.MasterPrivate = this;

            AcadObjectRef sr = new AcadObjectRef(this, _slaveList);
            sr.AcId = id;
            sr.RefObject = slaveObj;
            _slaveList.Add(sr);
            slaveObj.Modify();
            Modify();
            OnAppendSlaveEvent(slaveObj);
        }

        public void RemoveSlave(GlobalId id)
        {
            if (id.IsNull) return;

            int index = getSlaveIndex(id);
            if (index == -1)
                return;

            // Only a cached slave gets its master cleared and a removal event. An entry without a
            // cached object is simply dropped.
            AcadMasterSlaveObject slaveObj = _slaveList[index].RefObject as AcadMasterSlaveObject;
            if (slaveObj != null)
            {
                slaveObj.MasterPrivate = null;
                slaveObj.Modify();
                OnRemoveSlaveEvent(slaveObj);
            }

            _slaveList.RemoveAt(index);
            Modify();
           
        }


        /// <summary>
        /// The event and hook for each slave fire during the foreach, before the list is cleared.
        /// Handlers must not change SlaveList meanwhile, because changing a List&lt;T&gt; during
        /// foreach throws InvalidOperationException.
        /// </summary>
        public virtual void RemoveAll()
        {
            AcadMasterSlaveObject slaveObj;
            foreach (AcadObjectRef sref in _slaveList)
            {
                slaveObj = sref.RefObject as AcadMasterSlaveObject;
                if (slaveObj != null)
                {
                    slaveObj.MasterPrivate = null;
                    slaveObj.Modify();
                    OnRemoveSlaveEvent(slaveObj);
                }
            }
            _slaveList.Clear();
            Modify();
        }

      

       public event EventHandler<SlaveCollectionChangedEventArgs> OnRemoveSlave;

        public event EventHandler<SlaveCollectionChangedEventArgs> OnAppendSlave;

        public event EventHandler<SlaveCollectionChangedEventArgs> OnRemovePort;

        public event EventHandler<SlaveCollectionChangedEventArgs> OnAppendPort;

        public event EventHandler OnMasterSet ;

      
        /// <summary>
        /// The public event is raised before the SlaveRemoved hook, so subclasses react after
        /// outside subscribers. Appends follow the same order.
        /// </summary>
        protected void OnRemoveSlaveEvent(AcadMasterSlaveObject obj)
        {
            if (OnRemoveSlave != null)
                OnRemoveSlave(this, new SlaveCollectionChangedEventArgs(obj));
            SlaveRemoved(obj);
        }
        protected virtual void SlaveRemoved(AcadMasterSlaveObject obj) 
        {
        }

        protected void OnAppendSlaveEvent(AcadMasterSlaveObject obj)
        {
            if (OnAppendSlave != null)
                OnAppendSlave(this, new SlaveCollectionChangedEventArgs(obj));
            SlaveAppended(obj);
        }
        protected virtual void SlaveAppended(AcadMasterSlaveObject obj) 
        {
        }

        /// <summary>
        /// Unlike the slave events, the port events have no overridable hook.
        /// </summary>
        protected void OnRemovePortEvent(AcadMasterSlaveObject obj)
        {
            if (OnRemovePort != null)
                OnRemovePort(this, new SlaveCollectionChangedEventArgs(obj));
        }
        protected void OnAppendPortEvent(AcadMasterSlaveObject obj)
        {
            if (OnAppendPort != null)
                OnAppendPort(this, new SlaveCollectionChangedEventArgs(obj));
        }
        /// <summary>
        /// Order: OnMasterSet subscribers first, then the general OnObjectChanged notification,
        /// then the OnChangeMaster hook.
        /// </summary>
        protected void OnChangeMasterEvent()
        {
            if (OnMasterSet != null)
                OnMasterSet(this, EventArgs.Empty);
            OnObjectChanged();
            OnChangeMaster();
        }
        protected virtual void OnChangeMaster()
        {
        }
        
        /// <summary>
        /// Linear search by id equality. A return of -1 means not found, and callers also use it to
        /// reject duplicates.
        /// </summary>
        private int getSlaveIndex(GlobalId id)
        {
            for (int i = 0; i < _slaveList.Count; ++i)
            {
                if (_slaveList[i].AcId == id)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns the master reference only for slaves and null otherwise.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.Conditional)]
        public AcadObjectRef MasterIdForSerialization
        {
            get
            {                
                return IsSlave ? _master : null;
            }           
        }

        /// <summary>
        /// Returns the live slave list itself, not a copy, and only for masters.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.CollectionRefs)]
        public IList SlaveListForSerialization
        {
            get
            {
                return IsMaster ? _slaveList : null;
            }           
        }

    
        /// <summary>
        /// Role flags checked by SetMaster, the object-based add and remove calls, MasterId and the
        /// serialization properties. Nothing in this class assigns them.
        /// </summary>
        protected bool _isMaster;
        protected bool _isSlave;
        private AcadObjectRef _master;
      
        #region SlaveCollectionChangedEventArgs

        /// <summary>
        /// Carries the slave or port object that an event refers to.
        /// </summary>
        public class SlaveCollectionChangedEventArgs : EventArgs
        {
            private AcadMasterSlaveObject _object;
            public SlaveCollectionChangedEventArgs(AcadMasterSlaveObject obj)
            {
                _object = obj;
            }
            public AcadMasterSlaveObject Object
            {
                get { return _object; }
                set { _object = value; }
            }
        }
        #endregion
    }
}
