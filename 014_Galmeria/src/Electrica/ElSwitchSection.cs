/*
 * Models a relay or switch section that acts as a master port, linking ElSectionSlave children of
 * other devices to itself. Connecting goes through IPort.AddSlave, which resolves each picked
 * object to a section slave, possibly descending into sub-feeders or asking the user to choose
 * one, and then links it. IPort.Slaves reads those links back, and RequiredPhaseThreads walks them
 * to collect the phases the connected consumers draw from this section. The phase list is cached
 * in _phaseThreads until ClearPhaseThreads resets it. The feeder comes from the parent when the
 * parent is an IFiderObject, otherwise from this section's own ElFiderSlave.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS;
using Galmeria.Utils.NetLib;

namespace Galmeria.Electrica
{
    [UgoType(3011, Text = "Реле", Version = version, IsDo = true)]
    public class ElSwitchSection : AcadData, IFiderObject, IPortSlaveOwner, IWireThreadObject, ICableSupplyObject,
        ISectionPort
    {
        public const int version = 4;

        /// <summary>
        /// Static, so one image override is shared by every switch section; while it is null, Image
        /// falls back to the SwitchSection image.
        /// </summary>
        private static readonly ClearableEmptyWithoutDefCtor<Enum> _appImage = new ClearableEmptyWithoutDefCtor<Enum>(null);

        /// <summary>
        /// Cached result of RequiredPhaseThreads; null means the list has to be rebuilt on the next
        /// read.
        /// </summary>
        private readonly ClearableSetNull<List<ElPhaseThread>> _phaseThreads =
            new ClearableSetNull<List<ElPhaseThread>>(null);

        private int _sectionIndex;


        public ElSwitchSection()
        {
            TitleName = "Реле (Переключатель)";
            _isMaster = true;
        }

        public static Enum AppImage
        {
            get { return _appImage.Value; }
            set { _appImage.Value = value; }
        }

        public override Enum Image
        {
            get { return AppImage ?? Galmeria.ObjectLib.WireCommon.Images.SwitchSection; }
        }

        [UgoProperty]
        public int SectionIndex
        {
            get { return _sectionIndex; }
            set { _sectionIndex = value; }
        }

        #region IFiderObject Members

        /// <summary>
        /// A feeder on the parent takes precedence; otherwise the master of this section's own
        /// ElFiderSlave is used, and the result is null when there is no such child or its master
        /// is not a CaeFider.
        /// </summary>
        public CaeFider GetFider()
        {
            var fater = ParentObject as IFiderObject;
            if (fater != null)
                return fater.GetFider();

            var slave = GetChild<ElFiderSlave>(typeof (ElFiderSlave));
            if (slave == null) return null;
            return slave.Master as CaeFider;
        }

        #endregion

        #region IWireThreadObject Members

        private List<ElPhaseThread> PhaseThreads
        {
            get { return _phaseThreads.Value; }
            set { _phaseThreads.Value = value; }
        }

        void IWireThreadObject.ClearPhaseThreads()
        {
            // Dropping the cache makes the next RequiredPhaseThreads read recompute from the
            // current links.
            PhaseThreads = null;
        }


        /// <summary>
        /// Требуемые фазы
        /// </summary>
        List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
        {
            get
            {
                if (PhaseThreads != null)
                    return PhaseThreads;

                var phaseThreads = new List<ElPhaseThread>();

                // These early returns give an empty list without caching it, so later reads try
                // again once a feeder is attached.
                var fiderSlave = GetChild<ElFiderSlave>(typeof (ElFiderSlave));
                if (fiderSlave == null)
                    return phaseThreads;
                var fider = fiderSlave.Master as CaeFider;
                if (fider == null)
                    return phaseThreads;

                // For a three-phase feeder only the phases that downstream consumers actually
                // request are listed, rather than all three.
                if (fider.PhaseVal == ElPhaseEnum.ABC)
                {
                    var phaseA = false;
                    var phaseB = false;
                    var phaseС = false;

                    // Only this section is walked as a port, so just its own slaves are examined.
                    var ports = new List<IPort> { this };

                    foreach (var port in ports)
                    {
                        foreach (var slave in port.Slaves)
                        {
                            var obj = slave as AcadObject;
                            if (obj == null) continue;

                            // A slave's parent is the connected consumer device; slaves whose
                            // parent has no phase demand are skipped.
                            var iWireThread = obj.ParentObject as IWireThreadObject;
                            if (iWireThread == null) continue;

                            // Reading the consumer's list may in turn compute and cache that
                            // consumer's own phase threads.
                            var thrds = iWireThread.RequiredPhaseThreads;
                            foreach (var phaseThread in thrds)
                            {
                                // A consumer can draw from several sources, so only threads whose
                                // SourceId is this section's AcId count here.
                                if ((port as ElSwitchSection).AcId != phaseThread.SourceId)
                                    continue;

                                // Ids other than A, B or C are ignored.
                                switch (phaseThread.Phase.Id)
                                {
                                    case ThreadLabel.A_id:
                                        phaseA = true;
                                        break;
                                    case ThreadLabel.B_id:
                                        phaseB = true;
                                        break;
                                    case ThreadLabel.C_id:
                                        phaseС = true;
                                        break;
                                }
                            }
                        }
                    }

                    // Each phase is added at most once, in A, B, C order, with the feeder as
                    // source; consumers requesting A and C twice over still give the two entries A
                    // and C.
                    if (phaseA)
                        phaseThreads.Add(new ElPhaseThread(fider.AcId, default(GlobalId), ThreadLabel.A));
                    if (phaseB)
                        phaseThreads.Add(new ElPhaseThread(fider.AcId, default(GlobalId), ThreadLabel.B));
                    if (phaseС)
                        phaseThreads.Add(new ElPhaseThread(fider.AcId, default(GlobalId), ThreadLabel.C));
                }
                else
                    phaseThreads.Add(new ElPhaseThread(fider.AcId, default(GlobalId),
                                                       ThreadTypeConverter.GetThreadType(fider.PhaseVal)));

                PhaseThreads = phaseThreads;
                return phaseThreads;
            }
        }

        #endregion

        #region IPortSlaveOwner Members

        string IPortSlaveOwner.PortSlaveTitle
        {
            // For a parent titled P1 and the default title this gives "P1 : Реле (Переключатель)".
            get { return string.Format("{0} : {1}", ParentObject.TitleName, TitleName); }
        }

        string IPortSlaveOwner.DbName
        {
            get
            {
                // The database name always comes from the parent's RefToDb, or is empty when that
                // reference is null.
                return (ParentObject as Data.IRefToDb).RefToDb != null
                           ? (ParentObject as Data.IRefToDb).RefToDb.DbName
                           : string.Empty;
            }
        }

        Enum IPortSlaveOwner.Image
        {
            get { return Image; }
        }

        #endregion

        #region ICableSupplyObject Members

        bool ICableSupplyObject.IsSingleOut
        {
            get { return true; }
        }

        bool ICableSupplyObject.IsSingleSlave
        {
            get { return true; }
        }

        List<ScsCableOut> ICableSupplyObject.CabelOuts
        {
            get { return GetChildren<ScsCableOut>(typeof (ScsCableOut)); }
        }

        List<ScsCableSlave> ICableSupplyObject.CabelSlaves
        {
            get { return GetChildren<ScsCableSlave>(typeof (ScsCableSlave)); }
        }

        public bool IsTrainMaster
        {
            get { return true; }
        }

        public AcadObject GetCabelInDevice(GlobalId cabelId)
        {
            // The cable id is not used; this section is always returned as the device the cable
            // enters.
            return this;
        }

        #endregion

        #region IPort Members

        List<IPortSlave> IPort.Slaves
        {
            get
            {
                // A new list is built on every read from SlaveList, keeping only links whose
                // target is an ElSectionSlave; other slave kinds are left out.
                var slaves = new List<IPortSlave>();
                foreach (AcadObjectRef slaveObjRef in SlaveList)
                {
                    var acSlave = slaveObjRef.RefObject as ElSectionSlave;
                    if (acSlave != null)
                    {
                        ISectionSlave iSlave = acSlave;
                        slaves.Add(iSlave);
                    }
                }
                return slaves;
            }
        }

        public GlobalId MasterCableId
        {
            get
            {
                // The cable is looked up on the parent's ScsCableSlave; without that child or its
                // master the default GlobalId is returned.
                var sfs = ParentObject.GetChild<ScsCableSlave>(typeof (ScsCableSlave));
                var mid = default(GlobalId);
                if (sfs != null && sfs.Master != null)
                    mid = sfs.Master.AcId;
                return mid;
            }
        }

        string IPort.GetPortName()
        {
            return TitleName;
        }

        void IPort.AddSlave(List<AcadMasterSlaveObject> slaveList)
        {
            AddSlavesToSwitchSec(slaveList);
        }

        void IPort.Remove(List<AcadMasterSlaveObject> objList)
        {
            RemoveFromSwitchSection(objList);
        }

        ConnectHighlightInfo IPort.GetHighlightInfo()
        {
            return HighlightInfoSwitchSec();
        }

        string IPort.OutLabel
        {
            get { return TitleName; }
        }

        #endregion

        private void AddSlavesToSwitchSec(List<AcadMasterSlaveObject> portSlaveList)
        {
            foreach (var acadObj in portSlaveList)
            {
                // Objects sharing this section's MainOwner are skipped, so a device is not linked
                // to its own sections.
                if (acadObj.MainOwner == MainOwner)
                    continue;
                ElSectionSlave slave = GetSectionSlaveFromObj(acadObj);
                if (slave != null)
                    AddSlave(slave);
            }
        }

        /// <summary>
        /// Plain objects resolve to their ElSectionSlave child, which may be null. Sub-feeder
        /// containers resolve by recursion: none gives null, exactly one is followed directly, and
        /// several open a modal tree dialog in which the user picks one.
        /// </summary>
        private ElSectionSlave GetSectionSlaveFromObj(AcadObject acadObj)
        {
            if (acadObj == null)
                return null;

            if (acadObj is ICaeSubFiderObjects)
            {
                var subFiders = GetSubFiders(acadObj as ICaeSubFiderObjects);

                if (subFiders.Count <= 0)
                    return null;
                if (subFiders.Count == 1)
                {
                    var obj = subFiders[0] as AcadObject;
                    if (obj == null) return null;
                    return GetSectionSlaveFromObj(obj);
                }
                if (subFiders.Count > 1)
                {
                    using (var selectForm = new TreePropertyPageForm())
                    {
                        selectForm.SetFilter(CaeModule.PropGrid.RedundantFilter);
                        selectForm.SetRoot(acadObj);
                        selectForm.ShowDialog();
                        // The picked root object is saved after the dialog closes, whatever the
                        // user selected.
                        acadObj.Save();
                        var selection = selectForm.SelectedItem as IFiderObject;
                        if (selection == null)
                            return null;
                        // Picking a CaeFider itself, or an item that is not an AcadObject, gives
                        // no slave; any other feeder object is resolved recursively.
                        if (selection as CaeFider != null)
                            return null;
                        if (!(selection is AcadObject))
                            return null;
                        return GetSectionSlaveFromObj(selection as AcadObject);
                    }
                }
                return null;
            }
            return acadObj.GetChild<ElSectionSlave>(typeof (ElSectionSlave));
        }

        /// <summary>
        /// An empty list from a consumer section object triggers creation of its consumer sections,
        /// after which the list is read again; other objects return the empty list unchanged.
        /// </summary>
        private List<IFiderObject> GetSubFiders(ICaeSubFiderObjects obj)
        {
            var subFiders = obj.FiderObjects;
            if (subFiders.Count > 0)
                return subFiders;
            if (!(obj is ICaeConsumerSectionObject)) return subFiders;

            var acadObj = obj as AcadObject;
            if (acadObj == null) return subFiders;

            CaeConsumerSectionCreator.CreateConsumerSectionSafe(acadObj);

            return obj.FiderObjects;
        }

        /// <summary>
        /// Removal uses the same resolution as adding, so it can also show the selection dialog;
        /// when that yields nothing, the object itself is unlinked if it is an ElSectionSlave.
        /// Unlike adding, there is no MainOwner check.
        /// </summary>
        private void RemoveFromSwitchSection(List<AcadMasterSlaveObject> portSlaveList)
        {
            foreach (var acadObj in portSlaveList)
            {
                var slave = GetSectionSlaveFromObj(acadObj) as AcadMasterSlaveObject;
                if (slave != null)
                    RemoveSlave(slave);
                else
                {
                    var es = acadObj as ElSectionSlave;
                    if (es != null)
                        RemoveSlave(es);
                }
            }
        }

        /// <summary>
        /// This section's own device is marked yellow, devices linked to it green, and devices
        /// linked to sibling switch sections under the same parent yellow-green.
        /// </summary>
        private ConnectHighlightInfo HighlightInfoSwitchSec()
        {
            var ret = new ConnectHighlightInfo();
            ret.YellowObjects.Add(MainOwner.AcId);

            foreach (var objRef in SlaveList)
                ret.GreenObjects.Add(objRef.RefObject.MainOwner.AcId);

            foreach (var obj in ParentObject.ContentList)
            {
                var ss = obj as ElSwitchSection;
                if (ss == null || this == ss) continue;

                foreach (var objRef in ss.SlaveList)
                    ret.YellowGreenObjects.Add(objRef.RefObject.MainOwner.AcId);
            }

            return ret;
        }
    }
}
