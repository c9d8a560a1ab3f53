/*
 * Models a feeder that other objects link to as slaves and that also acts as a supply node in
 * electrical calculations. Link requests arrive through IPort.AddSlave and IPort.Remove and are
 * dispatched by FiderType. Input feeders forward boards and vertical cables to their ScsCableOut
 * child. Output feeders add the ElFiderSlave children of boards, consumers and section objects to
 * the base slave list, and section feeders accept none. When an object offers several candidate
 * feeders, a modal tree dialog asks the user to pick one. Setting FiderType, GroupNumber or
 * PhaseVal retitles the feeder and its cable children, while the supply members gather feeders and
 * consumer data for calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Core;
using Galmeria.Studio;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Electrica.Reports.ShellReport;
using Galmeria.Utils.NetLib;
using Galmeria.Common.Nets;
using Galmeria.Et;
using Galmeria.Design;
using Galmeria.Utils;

namespace Galmeria.CAE
{
    /// <summary>
    /// The serialized type registration takes its Version from the version constant declared inside
    /// the class.
    /// </summary>
    [UgoType(3097, Text = "CaeFider", Version = CaeFider.version, IsDo = true)]
    public class CaeFider : AcadData
                          , IFiderSlave, IFiderPort
                          , ISectionSlave, IPortArchitecture
                          , ICableSupplyObject
                          , IConnNetObject
                          , ILabeledObject
                          , IElSupplyObject
                          , IPowerCalcObject
                          , IGroupNetConsumers 
                          
    {

        /// <summary>
        /// Starts as a master with no slave role. The description defaults to a generic group
        /// label, and because DescriptionName writes TitleName, that label is the displayed title
        /// until FiderType or GroupNumber replaces it. The type field defaults to OUTPUT_FIDER.
        /// </summary>
        public CaeFider()
        {
            DescriptionName = "Группа";

             

            _isMaster = true;
            _isSlave = false;
            _isRemaningContent = false;
            
            
           
        }

        /// <summary>
        /// ToString and the port name both return TitleName, so they follow every change made
        /// through DescriptionName or GroupNumber.
        /// </summary>
        public override string ToString()
        {
            return this.TitleName;
        }

        #region IPort members

        string IPort.GetPortName()
        {
            return this.TitleName;
        }
        #endregion

        #region IPortSlave implementation

        string IPortSlave.SlaveName
        {
            get { return TitleName; }
        }
        string IPortSlave.SlaveDbName
        {
            get { return TitleName; }
        }
        Enum IPortSlave.Image
        {
            get { return Image; }
        }
        object IPortSlave.SlaveOwner
        {
            get { return this; }
        }
        /// <summary>
        /// Magenta marks a feeder that has no Master yet; green marks one that has.
        /// </summary>
        CwColor IPortSlave.TextColor
        {
            get
            {
                if (Master == null) { return CwColors.Magenta; };
                return CwColors.Green;
            }
        }

        /// <summary>
        /// Passed to the UgoType attribute on the class.
        /// </summary>
        public const int version = 3;
        #endregion IPortSlave implementation

        #region IPort implementation

        /// <summary>
        /// Builds a new list on every read from base.SlaveList, keeping only referenced objects
        /// that implement IPortSlave. Callers that iterate or test membership work on this
        /// snapshot, not on the base list.
        /// </summary>
        List<IPortSlave> IPort.Slaves
        {
            get
            {
                List<IPortSlave> retSlave = new List<IPortSlave>();
                IPortSlave slave;
                foreach (AcadObjectRef item in base.SlaveList)
                {
                    slave = item.RefObject as IPortSlave;
                    if (slave != null)
                        retSlave.Add(slave);
                }
                return retSlave;
            }
        }

        /// <summary>
        /// Input feeders do not hold slaves themselves; they pass boards and cables on to their
        /// ScsCableOut child. All other types go to AddSlavesToFider, which ignores section
        /// feeders, so only output feeders gain slaves here.
        /// </summary>
        void IPort.AddSlave(List<AcadMasterSlaveObject> slaveList)
        {
            
            if(FiderType == FiderTypeEnum.INPUT_FIDER)
            {
                AddSlaveToInputFider(slaveList);
                return;
            }

            AddSlavesToFider(slaveList);
        }

        void IPort.Remove(List<AcadMasterSlaveObject> objList)
        {
            RemoveFromFider(objList);
        }

        ConnectHighlightInfo IPort.GetHighlightInfo()
        {
            return HighlightInfoFider();
        }

        string IPort.OutLabel
        {
            // Joins the owner's title and this feeder's title. For example, owner "Board1" and
            // title "Group 3" give "Board1: Group 3".
            get { return String.Format("{0}: {1}", MainOwner.TitleName, TitleName); }
        }

        #endregion IPort implementation

        #region Private methods

        /// <summary>
        /// Links each item according to what it is. A board (an IFidersShell that is neither a
        /// sub-feeder container nor a consumer) is linked through its input feeder. Any other item
        /// contributes its own feeder slave, and a section master also contributes the feeder
        /// slaves of every object attached to its section ports.
        /// </summary>
        private void AddSlavesToFider(List<AcadMasterSlaveObject> portSlaveList)
        {
            // Repeats the type checks so that a direct call cannot attach slaves to input or
            // section feeders.
            if(FiderType == FiderTypeEnum.INPUT_FIDER)
                return;

            if(FiderType == FiderTypeEnum.SECTION_FIDER)
                return;

            foreach (AcadMasterSlaveObject item in portSlaveList)
            {
                // Modify runs before any check, so items that end up contributing nothing are
                // still marked changed.
                item.Modify();
                IFidersShell board = item as IFidersShell;
                if ((board != null) && !(board is ICaeSubFiderObjects) && !(board is CaeConsumer))
                {
                    AddToMasterBoard(board);
                    continue;
                }
                

                // For sub-feeder containers this may open a selection dialog. Null means nothing
                // suitable was found or the user chose nothing.
                ElFiderSlave fiderSlave = GetFiderSlaveFromObj(item);
                if (fiderSlave != null)
                    base.AddSlave(fiderSlave);

                // An item can add its own slave above and, as a section master, those of its
                // section slaves as well, so one object may contribute several links.
                ISectionPortMaster sectionMaster = item as ISectionPortMaster;
                if(sectionMaster != null)
                {
                    List<IPort> portList = sectionMaster.PortList;
                    foreach (IPort port in portList)
                    {
                        ISectionPort sectionPort = port as ISectionPort;
                        if(sectionPort != null)
                        {
                            foreach (AcadObject slaveItem in sectionPort.Slaves)
                            {
                                // Section port slaves are child objects, so their ParentObject is
                                // the device whose feeder slave is wanted.
                                ElFiderSlave slaveFider = GetFiderSlaveFromObj(slaveItem.ParentObject);
                                if (slaveFider != null)
                                    base.AddSlave(slaveFider);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Connects a whole board by making the ElFiderSlave of the board's input feeder a slave of
        /// this feeder. The board is ignored if it has no input feeder, or if the chosen feeder has
        /// no ElFiderSlave.
        /// </summary>
        private void AddToMasterBoard(IFidersShell shell)
        {
            CaeFider fider = GetInputFiderFromBoard(shell);
            if (fider == null) return;

            ElFiderSlave fiderSlave = GetFiderSlaveFromObj(fider);
            if (fiderSlave == null) return;

            base.AddSlave(fiderSlave);
        }

        /// <summary>
        /// Resolves which input feeder of a board to use. With none it returns null, and with
        /// exactly one it takes that one without asking. With two or more, a modal tree dialog
        /// rooted at the board is shown and the board is saved after it closes. The pick is
        /// accepted only if it is an input feeder; an output or section feeder, another object, or
        /// no selection all yield null.
        /// </summary>
        private CaeFider GetInputFiderFromBoard(IFidersShell shell)
        {
            List<CaeFider> inputFiders = shell.InputFiders;
            if (inputFiders.Count == 0) return null;
            if (inputFiders.Count == 1) return inputFiders[0];

            AcadObject object_ = shell as AcadObject;
            using (TreePropertyPageForm form = new TreePropertyPageForm())
            {
                form.SetFilter(CaeModule.PropGrid.RedundantFilter);
                form.SetRoot(object_);

                form.ShowDialog();
                if (object_ != null) object_.Save();
                CaeFider selFilter = form.SelectedItem as CaeFider;

                if (selFilter == null) return null;
                if (selFilter.FiderType == FiderTypeEnum.OUTPUT_FIDER) return null;
                if (selFilter.FiderType == FiderTypeEnum.INPUT_FIDER) return selFilter;
            }
            return null;
        }

        /// <summary>
        /// Finds the ElFiderSlave through which an object can be linked to a feeder. Sub-feeder
        /// containers are resolved first. With one feeder object the method recurses into it; with
        /// several, the user picks one in a dialog and the method recurses into the pick. Any other
        /// object yields its first ElFiderSlave child, or null when it has none.
        /// </summary>
        private ElFiderSlave GetFiderSlaveFromObj(IAcadObject acadObj)
        {
            if (acadObj == null) return null;

            if(acadObj is ICaeSubFiderObjects)
            {
                List<IFiderObject> fiderObjs = GetSubFiders(acadObj as ICaeSubFiderObjects);

                // A count cannot be negative, so this is the empty case. After GetSubFiders it
                // also means no feeder objects could be generated.
                if (fiderObjs.Count <= 0) return null;
                if (fiderObjs.Count == 1)
                {
                    AcadObject family = fiderObjs[0] as AcadObject;
                    if (family == null) return null;
                    return GetFiderSlaveFromObj(family);
                }
                else if (fiderObjs.Count > 1)
                {
                    using (TreePropertyPageForm form = new TreePropertyPageForm())
                    {
                        form.SetFilter(CaeModule.PropGrid.RedundantFilter);
                        form.SetRoot(acadObj);

                        form.ShowDialog();
                        acadObj.Save();
                        IFiderObject selFilter = form.SelectedItem as IFiderObject;
                        if (selFilter == null) return null;
                        // A CaeFider pick, or a pick that is not an AcadObject, is rejected, so
                        // only device-side feeder objects are followed.
                        if (selFilter is CaeFider) return null;
                        if (!(selFilter is AcadObject)) return null;

                        return GetFiderSlaveFromObj(selFilter as AcadObject);
                    }
                }
                else return null;

            }
            
            // Only the first ElFiderSlave child is used; any further ones are ignored.
            List<ElFiderSlave> fiderSlaves = acadObj.GetChildren<ElFiderSlave>(typeof(ElFiderSlave));
            if (fiderSlaves.Count == 0) return null;
            return fiderSlaves[0];
        }

        /// <summary>
        /// Получает список фидеров из интерфейса ICaeSubFiderObjects.
        /// Если список пуст, то метод не возвращает null, а генерирует объекты.
        /// </summary>
        private List<IFiderObject> GetSubFiders(ICaeSubFiderObjects obj)
        {
            List<IFiderObject> fiders = obj.FiderObjects;
            if (fiders.Count > 0) return fiders;

            // если список пуст, то прогоняем через CaeConsumerSectionCreator
            if (!(obj is ICaeConsumerSectionObject)) return fiders;

            // Generation applies only to consumer-section objects that are also AcadObjects;
            // otherwise the empty list is returned unchanged.
            AcadObject acadObj = obj as AcadObject;
            if (acadObj == null) return fiders;

            // The list is read again from obj afterwards, so feeder objects created by the call
            // are the ones returned.
            CaeConsumerSectionCreator.CreateConsumerSectionSafe(acadObj);
            return obj.FiderObjects;
        }

        /// <summary>
        /// Undoes the links made by AddSlavesToFider, without checking FiderType. Sub-feeder
        /// containers drop those of their feeder objects' slaves that are currently linked here.
        /// Boards drop the slaves of all their input feeders and are then skipped. Other items drop
        /// their own feeder slave, and an item that is itself an ElFiderSlave is removed directly.
        /// </summary>
        private void RemoveFromFider(List<AcadMasterSlaveObject> portSlaveList)
        {
            foreach (AcadMasterSlaveObject item in portSlaveList)
            {
                item.Modify();
                ICaeSubFiderObjects subFider = item as ICaeSubFiderObjects;
                if(subFider != null)
                {
                    List<IFiderObject> ifider =subFider.FiderObjects;
                    foreach (var iitem in ifider)
                    {
                        if (iitem  is AcadObject)
                        {
                            ElFiderSlave fider = GetFiderSlaveFromObj(iitem as AcadObject);
                            // Slaves is rebuilt on each call, so membership is tested against the
                            // current base slave list.
                            if (((IPort)this).Slaves.Contains(fider))
                            {
                                RemoveSlave(fider);
                                continue;

                            }
                        }
                    }
                }

                // A container that is also a board reaches this step after its feeder objects were
                // handled above.
                IFidersShell board = item as IFidersShell;
                if (board != null)
                {
                    DeleteChildrenSlaveFromMaster(board);
                    continue;
                }

                ElFiderSlave fiderSlave = GetFiderSlaveFromObj(item);
                if (fiderSlave != null)
                    base.RemoveSlave(fiderSlave);

                if (item is ElFiderSlave)
                    base.RemoveSlave(item as ElFiderSlave);
            }
        }

        /// <summary>
        /// Removes the slave of every input feeder of the board. This means no dialog is needed
        /// here, even when the board has several input feeders.
        /// </summary>
        private void DeleteChildrenSlaveFromMaster(IFidersShell board)
        {
            foreach (CaeFider fider in board.InputFiders)
            {
                ElFiderSlave fiderSlave = GetFiderSlaveFromObj(fider);
                if (fiderSlave != null)
                    base.RemoveSlave(fiderSlave);
                
            }
        }

        /// <summary>
        /// Builds highlight sets for display. The owner of this feeder is yellow and the owners of
        /// its slaves are green. When the owner is a port master, the owners of slaves of the
        /// master's other output feeders are yellow-green.
        /// </summary>
        private ConnectHighlightInfo HighlightInfoFider()
        {
            ConnectHighlightInfo connect = new ConnectHighlightInfo();
            connect.YellowObjects.Add(MainOwner.AcId);
            foreach (AcadObjectRef item in base.SlaveList)
            {
                connect.GreenObjects.Add(item.RefObject.MainOwner.AcId);
            }
            IPortMaster masterObject = MainOwner as IPortMaster;
            if (masterObject == null)
                return connect;
            List<CaeFider> fiders = ScsWireCommonModule.ShellBusBuilder.GetOutputFiders(masterObject);
            foreach (IPort item in fiders)
            {
                // This reference comparison excludes this feeder, whose slave owners are already
                // marked green.
                if (item != this)
                {
                    foreach (IPortSlave subItem in item.Slaves)
                    {
                        AcadObject acadObj = subItem as AcadObject;
                        if (acadObj != null)
                            connect.YellowGreenObjects.Add(acadObj.MainOwner.AcId);
                    }
                }
            }
            return connect;
        }

        /// <summary>
        /// Input feeders connect through their ScsCableOut child instead of their own slave list,
        /// and nothing is connected when that child is missing. A board contributes the
        /// ScsCableSlave of its input feeder, and a vertical cable object contributes its own
        /// ScsCableSlave. An item that is both is handled by both branches.
        /// </summary>
        private void AddSlaveToInputFider(List<AcadMasterSlaveObject> slaveList)
        {
            ScsCableOut cableOut = CableOut;
            if (cableOut == null) return;
            foreach (AcadMasterSlaveObject item in slaveList)
            {
                if (item is IFidersShell)
                    AddBaseBoardToCableOut(item as IFidersShell);
                ScsVerticalCableObject cableSlave = item as ScsVerticalCableObject;
                if(cableSlave!=null)
                    AddCableSlaveToCableOut(cableSlave);
            }
        }

        /// <summary>
        /// Looked up again on every access, so each helper that uses it fetches the child anew.
        /// </summary>
        private ScsCableOut CableOut
        {
            get { return GetChild<ScsCableOut>(typeof(ScsCableOut)); }
        }

        private void AddBaseBoardToCableOut(IFidersShell shell)
        {
            CaeFider fider = GetInputFiderFromBoard(shell);
            if (fider == null) return;
            
            ScsCableSlave slave = fider.GetChild<ScsCableSlave>(typeof(ScsCableSlave));
            if (slave == null) return;

            CableOut.AddSlave(slave);

        }

        private void AddCableSlaveToCableOut(ScsVerticalCableObject cableSlave)
        {
            // Only cables reporting IsSingleSlave are connected; others are left unconnected
            // without any notice.
            if (!cableSlave.IsSingleSlave) return;

            ScsCableSlave slave = cableSlave.GetChild<ScsCableSlave>(typeof(ScsCableSlave));
            if (slave == null) return;

            CableOut.AddSlave(slave);

        }
        #endregion Private methods
        #region IPortMaster Members

        /// <summary>
        /// Lists the child ports of IFiderMaster type first, followed by child CaeFider objects.
        /// </summary>
        List<IPort> IPortMaster.PortList
        {
            get
            {
                List<IPort> portList = new List<IPort>();
                portList.AddRange(GetChildren<IPort>(typeof(IFiderMaster)));
                portList.AddRange(GetChildren<IPort>(typeof(CaeFider)));
                return portList;
            }
        }

        bool IPortMaster.IsDictate
        {
            get { return false; }
        }

        bool IPortMaster.IsPortExpandable
        {
            get { return true; }
        }

        #endregion

        #region Public property

        private FiderTypeEnum _fiderType = FiderTypeEnum.OUTPUT_FIDER;

        /// <summary>
        /// Display name built from a type tag, a phase tag and ContentName. For example, an input
        /// feeder whose PhaseCount is THREE, with an empty ContentName, gives "[ IN: 3P] ". A phase
        /// count other than one or three adds no tag. The setter discards its value, so the name
        /// cannot be edited.
        /// </summary>
        [PropertyOrder(100)]
        public string Name
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                switch (FiderType)
                {
                    case FiderTypeEnum.INPUT_FIDER:
                        sb.Append("[ IN: ");
                        break;
                    case FiderTypeEnum.OUTPUT_FIDER:
                        sb.Append("[OUT: ");
                        break;
                    case FiderTypeEnum.SECTION_FIDER:
                        sb.Append("[SEC: ");
                        break;
                    default:
                        break;
                }
                switch (PhaseCount)
                {
                    case PhaseCountEnum.ONE:
                        sb.Append("1P] ");
                        break;
                    case PhaseCountEnum.THREE:
                        sb.Append("3P] ");
                        break;
                    default:
                        break;
                }
                return sb.ToString() + ContentName; 
            }
            set
            {

            }
        }


        /// <summary>
        /// Empty in this class; subclasses supply the text that Name appends after the tags.
        /// </summary>
        public virtual string ContentName { get { return String.Empty; } }


        [Property(Text = "Тип фидера", Category = CommonCategories.Characteristic, Application = new[] { ApplicationTypeEnum.Electrica })]
        [PropertyOrder(110)]
        public FiderTypeEnum FiderType
        {
            // Writes through FiderTypeDwgProp, then relabels: input and section feeders get their
            // own description, while an output feeder keeps its current one. The owning board is
            // then asked to renumber its groups, and RectImage is notified because Image depends
            // on the type.
            set
            {
                FiderTypeDwgProp = value;
                if(FiderType == FiderTypeEnum.INPUT_FIDER)
                {
                    DescriptionName = "Ввод";
                }

                if(FiderType == FiderTypeEnum.SECTION_FIDER)                        
                {
                    DescriptionName = "Сек.";
                }
                RenameParentFiders();
                NotifyPropertyChanged("RectImage");
            }
            get
            {
                return _fiderType;
            }
        }

        /// <summary>
        /// Sets the same field as FiderType, but without relabelling, renumbering or notification.
        /// </summary>
        [UgoProperty]
        public FiderTypeEnum FiderTypeDwgProp
        {
            get { return _fiderType; }
            set { _fiderType = value; }
        }


        /// <summary>
        /// Alias for TitleName, so ToString, port names, reports and notes all read the same text.
        /// </summary>
        [UgoProperty]
        [ElShellReportField(Text = "Имя группы")]
        [NoteField(Text = "Имя группы")]
        public string DescriptionName
        {
            get
            {
                return TitleName;
            }
            set
            {
                TitleName = value;
            }
        }

        private EarthingModeEnum _earthingMode;

        [UgoProperty]
        [PropertyOrder(123)]
        public EarthingModeEnum EarthingMode
        {
            get { return _earthingMode; }
            set { _earthingMode = value; }
        }

        private string _groupNumber;
        [UgoProperty]
        [Property(
            Text = "Номер группы",
            Category = CommonCategories.Characteristic,
            ReadOnly = true,
            Application = new[] { ApplicationTypeEnum.Electrica },
            Visible = false)]
        [PropertyOrder(121)]
        public string GroupNumber
        {
            get { return _groupNumber; }
            // Stores the number in both FiderNumber and the field, then rebuilds the description
            // from GroupFiderName and GroupInfo; in this class, "5" gives "Питание: 5". It then
            // retitles the cable children: the ScsCableOut label depends on IsInputFider, and the
            // ScsCableSlave gets the incoming-cable label. Assigning a number therefore overwrites
            // any description that FiderType set.
            set
            {
                FiderNumber = value;
                _groupNumber = value;
                DescriptionName = GroupFiderName + GroupInfo; 
                
                var outCabels = GetChild<ScsCableOut>(typeof(ScsCableOut));
                var inCabels = GetChild<ScsCableSlave>(typeof(ScsCableSlave));
                
                if(outCabels != null)
                {
                    if(IsInputFider())
                        outCabels.TitleName = "Верхние зажимы: " + DescriptionName;
                    else
                        outCabels.TitleName = "Отх. кабель: " + DescriptionName;

                }
                if(inCabels != null)
                {
                    inCabels.TitleName = "Вх. кабель: " + DescriptionName;
                }

                NotifyPropertyChanged("RectTitle");

                
            }
        }

        private string _groupDefName = "";

        [UgoProperty]
        public string GroupDefName
        {
            get { return _groupDefName; }
            set { _groupDefName = value; }
        }

        private string _userDescription = String.Empty;
        [UgoProperty]
        [Property(Text = "Примечание", Category = CommonCategories.Characteristic, EditorType=typeof(MultilineEditor))]
        [PropertyOrder(124)]
        public string UserDescription
        {
            get { return _userDescription; }
            set { _userDescription = value; }
        }

        [Property(Text = "Количество фаз", Category = CommonCategories.Characteristic, ReadOnly = true, Visible=false)]
        [PropertyOrder(190)]
        public PhaseCountEnum PhaseCount
        {
            // Derived from PhaseVal on every read. There is no setter, so change PhaseVal instead.
            get { return ElPhase.GetPhaseCount(PhaseVal); }
            
        }

        [UgoProperty]
        [Property(
            Text = "Имя фазы",
            Category = CommonCategories.Characteristic)]
        [TypeConverter(typeof(ValueListConverter<ElPhaseEnum>))]
        [PropertyOrder(121)]
        public ElPhaseEnum PhaseVal
        {
            get { return _phaseVal; }
            // Reassigning GroupNumber to itself reruns its setter, so the description and cable
            // titles are rebuilt after the phase changes.
            set
            {
                _phaseVal = value;
                GroupNumber = GroupNumber;
                NotifyPropertyChanged("PhaseVal");
            }
        }

        private ElPhaseEnum _phaseVal;

        /// <summary>
        /// Choices offered for PhaseVal. In the Electrica application these are ABC and each single
        /// phase; in any other application the only choice is P.
        /// </summary>
        public List<ElPhaseEnum> PhaseValValues
        {
            get
            {
                List<ElPhaseEnum> result = new List<ElPhaseEnum>();
                if (CaeApplication.ApplicationType == ApplicationTypeEnum.Electrica)
                {
                    result.Add(ElPhaseEnum.ABC);
                    result.Add(ElPhaseEnum.A);
                    result.Add(ElPhaseEnum.B);
                    result.Add(ElPhaseEnum.C);
                    return result;
                }
                result.Add(ElPhaseEnum.P);
                return result;
            }
        }

        #endregion Public property

        /// <summary>
        /// Prefix of the description built in the GroupNumber setter. Subclasses can override it,
        /// or GroupInfo, to change that text.
        /// </summary>
        public virtual string GroupFiderName
        {
            get { return "Питание: " + GroupNumber; }
        }

        public virtual string GroupInfo { get { return ""; } }

        /// <summary>
        /// Kept equal to GroupNumber by that property's setter. Assigning FiderNumber directly does
        /// not update the description.
        /// </summary>
        [NoteField(Text = "Номер группы")]
        public string FiderNumber
        {
            get; set;
        }

        [NoteField(Text = "Имя основного устройства")]
        public string FiderOwnerName
        {
            get { return MainOwner.TitleName; }
        }

        ClearableList<DijkstraTraceBridge> _bridges =
    new ClearableList<DijkstraTraceBridge>();

        public List<DijkstraTraceBridge> DijBridges
        {
            get { return _bridges.Value; }
        }

        ClearableSetNull<ElGroupNet> _fiderGroupNet =
            new ClearableSetNull<ElGroupNet>(null);
        public ElGroupNet FiderGroupNet
        {
            get { return _fiderGroupNet.Value; }
            // Storing a net raises RebuildConnNet. BuildConnNet returns this same value.
            set
            {
                _fiderGroupNet.Value = value;
                OnRebuildConnNet();
            }
        }

        public virtual bool HasSafeElement
        {
            get { return true; }
        }

        public virtual IElSupplyObject SupplyObject
        {
            get { return null; }
        }

        private ElMarkConstraintsEnum _markFilter = ElMarkConstraintsEnum.NOT_USE_MARK_FILTER;
        [UgoProperty(DefValue = ElMarkConstraintsEnum.NOT_USE_MARK_FILTER)]
        public ElMarkConstraintsEnum MarkFilter
        {
            get { return _markFilter; }
            set { _markFilter = value; }
        }

        ClearableEmpty<ElWireMark> _usingMark =
    new ClearableEmpty<ElWireMark>();
        public ElWireMark UsingMark
        {
            get { return _usingMark.Value; }
            set { _usingMark.Value = value; }
        }

        [UgoProperty]
        public int UsingMarkId
        {
            get
            {
                // -1 stands for "no mark in use".
                if (UsingMark == null) return -1;
                return UsingMark.DbId;
            }
            // With no UsingMark, the assigned id is dropped; it only changes the DbId of an
            // existing mark. UsingMark therefore has to be set before UsingMarkId is restored.
            set
            {
                if (UsingMark != null)
                    UsingMark.DbId = value;
            }
        }

        private bool _isAllowExThreads;
        [UgoProperty(DefValue = false)]
        public bool IsAllowExThreads
        {
            get { return _isAllowExThreads; }
            set { _isAllowExThreads = value; }
        }

        /// <summary>
        /// Returns the feeder this object is linked to: the Master of its ElFiderSlave child if
        /// that master is a CaeFider, and null otherwise.
        /// </summary>
        public CaeFider GetFider()
        {
            ElFiderSlave fiderSlave = GetChild<ElFiderSlave>(typeof(ElFiderSlave));
            if (fiderSlave == null) return null;
            return fiderSlave.Master as CaeFider;
        }


        /// <summary>
        /// Backing delegate for the RebuildConnNet event, which is declared with explicit accessors
        /// further below.
        /// </summary>
        EventHandler<EventArgs> _rebuildConnNet;

        #region ICableSupplyObject Members

        /// <summary>
        /// Reports a single cable output and a single slave; the cable lists themselves come from
        /// the child objects.
        /// </summary>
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
            get { return GetChildren<ScsCableOut>(typeof(ScsCableOut)); }
        }

        List<ScsCableSlave> ICableSupplyObject.CabelSlaves
        {
            get { return GetChildren<ScsCableSlave>(typeof(ScsCableSlave)); }
        }

        #endregion

        public bool IsTrainMaster
        {
            get { return true; }

        }

        /// <summary>
        /// Ignores the id and always answers with this feeder.
        /// </summary>
        public AcadObject GetCabelInDevice(GlobalId cabelId)
        {
            return this;
        }

        #region IConnNetObject Members

        EtConnGroupNet IConnNetObject.BuildConnNet()
        {
            return FiderGroupNet;
        }
        public event EventHandler<EventArgs> RebuildConnNet
        {
            add
            {
                _rebuildConnNet += value;
            }
            remove
            {
                _rebuildConnNet -= value;
            }
        }
        /// <summary>
        /// Fires RebuildConnNet with this feeder as the sender; does nothing when there are no
        /// subscribers.
        /// </summary>
        public void OnRebuildConnNet()
        {
            if (_rebuildConnNet != null)
                _rebuildConnNet(this, EventArgs.Empty);
        }

        #endregion

        #region ILabeledObject Members

        /// <summary>
        /// Marking is taken from the owner when the owner is labelled, and is empty otherwise.
        /// Assigning it always throws.
        /// </summary>
        string ILabeledObject.Marking
        {
            get
            {
                var fider = MainOwner as ILabeledObject;
                if (fider == null)
                    return "";
                return fider.Marking;
            }
            set
            {
                throw new Exception("CaeFider ILabeledObject.Marking.set");
            }
        }

        bool ILabeledObject.IsDoMarking
        {
            get { return true; }
        }

        #endregion

        #region IElSupplyObject
        /// <summary>
        /// A feeder owned directly by a board reads consumers from its own slaves. Any other feeder
        /// reads them from its ScsCableOut child's slaves, and returns an empty list if that child
        /// is missing. The combined list then passes through ProcessConsumers, which does nothing
        /// here but lets subclasses adjust it in place.
        /// </summary>
        List<ConsumerData> IElSupplyObject.GetConsumerData()
        {
            List<ConsumerData> consumers = new List<ConsumerData>();
            if (IsMasterFider)
            {
                consumers.AddRange(GetConsumerData(this));
            }
            else
            {
                ScsCableOut port = GetChild<ScsCableOut>(typeof(ScsCableOut));
                if (port == null) return consumers;
                consumers.AddRange(GetConsumerData(port)); 
            }
            ProcessConsumers(consumers);
            return consumers;
        }

        /// <summary>
        /// Only slaves whose owner is a CaeConsumer contribute, and each one adds every entry
        /// returned by its own GetConsumerData.
        /// </summary>
        private List<ConsumerData> GetConsumerData(IPort port)
        {
            List<ConsumerData> consumers = new List<ConsumerData>();

            foreach (IPortSlave slave in port.Slaves)
            {
                CaeConsumer consumer = slave.SlaveOwner as CaeConsumer;
                if (consumer == null) continue;
                consumers.AddRange(consumer.GetConsumerData());
            }

            return consumers;
        }

        protected virtual void ProcessConsumers(List<ConsumerData> consumers) { }

        /// <summary>
        /// True when the owning node is a board, that is, an IFidersShell.
        /// </summary>
        private bool IsMasterFider
        {
            get
            {
                if (MainAcadNodeOwner is IFidersShell) return true;
                return false;
            }
        }

        private bool _isPowerCalculate;

        public bool IsPowerCalculate
        {
            get { return _isPowerCalculate; }
            set { _isPowerCalculate = value; }
        }

        /// <summary>
        /// Objects the supply calculation descends into: slave feeders, child feeders, and, for an
        /// input feeder, also those returned by the shell bus builder. Nothing here removes
        /// duplicates between the three sources.
        /// </summary>
        List<IElSupplyObject> IElSupplyObject.GetSupplyCalcObjects(bool isAlert)
        {
            List<IElSupplyObject> retVal = new List<IElSupplyObject>();
            retVal.AddRange(GetSupplySlaveFiders());
            retVal.AddRange(GetSupplyChildFiders());

            if(FiderType == FiderTypeEnum.INPUT_FIDER)
                retVal.AddRange(ScsWireCommonModule.ShellBusBuilder.GetSupplyCalcObjects(isAlert, this)); 

            return retVal;
        }

        /// <summary>
        /// Only output feeders have downstream slave feeders. On a board these are this feeder's
        /// own slaves; elsewhere they are the slaves of the ScsCableOut child. Slaves whose owner
        /// is not a CaeFider are skipped.
        /// </summary>
        protected List<IElSupplyObject> GetSupplySlaveFiders()
        {
            List<IElSupplyObject> retVal = new List<IElSupplyObject>();
            if (FiderType != FiderTypeEnum.OUTPUT_FIDER) return retVal;

            if(MainAcadNodeOwner is IFidersShell)
            {
                foreach (IPortSlave slave in ((IPort)this).Slaves)
                {
                    CaeFider slaveFider = slave.SlaveOwner as CaeFider;
                    if (slaveFider == null) continue;
                    retVal.Add(slaveFider);
                }
            }
            else
            {
                ScsCableOut cableObject = GetChild<ScsCableOut>(typeof(ScsCableOut));
                if (cableObject == null) return retVal;

                foreach (IPortSlave slave in ((IPort)cableObject).Slaves)
                {
                    CaeFider slaveFider = slave.SlaveOwner as CaeFider;
                    if (slaveFider == null) continue;
                    retVal.Add(slaveFider);
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Direct CaeFider children plus the feeders inside each child IFiderMaster object. Section
        /// feeders are excluded only from the second group.
        /// </summary>
        protected List<IElSupplyObject> GetSupplyChildFiders()
        {
            List<IElSupplyObject> retVal = GetChildren<IElSupplyObject>(typeof(CaeFider));
            List<AcadObject> mastersGroup = GetChildren<AcadObject>(typeof(IFiderMaster));
            foreach (AcadObject masterGroup in mastersGroup)
            {
                List<CaeFider> masterFider = masterGroup.GetChildren<CaeFider>(typeof(CaeFider));
                foreach (CaeFider item in masterFider)
                {
                    if (item.FiderType != FiderTypeEnum.SECTION_FIDER)
                        retVal.Add(item);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Uses the same sources as GetSupplyCalcObjects but leaves out the slave feeders and
        /// returns CaeFider instances. Entries from the bus builder are added only if they are not
        /// already present.
        /// </summary>
        public List<CaeFider> GetShellSupplyFiders(bool isAlert)
        {
            List<CaeFider> retValue = new List<CaeFider>();

            List<IElSupplyObject> caeFiders = GetSupplyChildFiders();
            foreach (CaeFider item in caeFiders)
            {
                retValue.Add(item);
            }

            if(FiderType == FiderTypeEnum.INPUT_FIDER)
            {
                caeFiders = ScsWireCommonModule.ShellBusBuilder.GetSupplyCalcObjects(isAlert, this);
                foreach (CaeFider item in caeFiders)
                {
                    if (!retValue.Contains(item))
                        retValue.Add(item);
                }
            }

            return retValue;
        }

        [
        ElShellReportField(Text = "Расчеты"),
        Property(
            Text = "Расчеты",
            Category = "2. Расчетные данные",
            Application = new[] { ApplicationTypeEnum.Electrica })
        ]
        public ScsPwCalcResult CalcResult
        {
            // The results live on the ScsCableOut child, and UpperDeltaU and FiderDeltaU also read
            // and write through this property.
            get
            {
                ScsCableOut cableOut = GetChild<ScsCableOut>(typeof(ScsCableOut));
                return cableOut.CalcResult;
            }
        }

        /// <summary>
        /// A parent implementing ICustomVoltage makes the calculation use that parent's voltage.
        /// </summary>
        bool IElSupplyObject.UseLowerU
        {
            get
            {
                if (ParentObject is ICustomVoltage) return true;
                return false;
            }
        }

        /// <summary>
        /// Phase voltage taken from the parent's value. One phase returns it unchanged; three
        /// phases divide it by √3, so 380 gives about 219.4. Without such a parent, or for any
        /// other phase count, the result is 0.
        /// </summary>
        double IElSupplyObject.LowerU1F
        {
            get
            {
                ICustomVoltage voltageObject = ParentObject as ICustomVoltage;
                if (voltageObject != null)
                    switch (PhaseCount)
                    {
                        case PhaseCountEnum.ONE:
                            return voltageObject.VoltageValue;
                        case PhaseCountEnum.THREE:
                            return (voltageObject.VoltageValue) / Math.Sqrt(3);
                        default:
                            break;
                    }
                return 0;
            }
        }

        /// <summary>
        /// Line voltage is the parent's value unchanged, or 0 when the parent has no custom
        /// voltage.
        /// </summary>
        double IElSupplyObject.LowerU3F
        {
            get
            {
                ICustomVoltage voltageObject = ParentObject as ICustomVoltage;
                if (voltageObject != null)
                    return voltageObject.VoltageValue;
                
                return 0;
            }
        }
        #endregion

        #region IPowerCalcObject
        ClearableSetNull<EtPowerCalcItem> _powerCalc =
            new ClearableSetNull<EtPowerCalcItem>(null);

        /// <summary>
        /// Returns whatever SetCalculationData stored last.
        /// </summary>
        EtPowerCalcItem IPowerCalcObject.GetPowerCalculation()
        {
            return _powerCalc.Value;
        }

        /// <summary>
        /// The result is stored before OnRecalculate is raised, so handlers calling
        /// GetPowerCalculation see the new value.
        /// </summary>
        void IPowerCalcObject.SetCalculationData(EtPowerCalcItem calcResult)
        {
            _powerCalc.Value = calcResult;
            RaiseOnRecalculate();
        }

        public event EventHandler OnRecalculate;

        void RaiseOnRecalculate()
        {
            if (OnRecalculate != null)
                OnRecalculate(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Plain storage; nothing in this class reads or derives these voltage-drop values.
        /// </summary>
        double _dUup;
        public double dUup
        {
            get { return _dUup; }
            set { _dUup = value; }
        }

        double _duDown;
        public double dUDown
        {
            get { return _duDown; }
            set {_duDown = value;}
        }

        ClearableEmpty<ScsElKzResult> _kzResistUp =
            new ClearableEmpty<ScsElKzResult>();
        public ScsElKzResult KzResistUp
        {
            get { return _kzResistUp.Value; }
        }

        ClearableSetNull<List<CaeFider>> _supplyFidersCashe =
            new ClearableSetNull<List<CaeFider>>(null);
        public List<CaeFider> SupplyFidersCashe
        {
            get { return _supplyFidersCashe.Value; }
            set { _supplyFidersCashe.Value = value; }
        }

        /// <summary>
        /// Base defaults are zero resistances, no short-circuit protection and zero trip time. They
        /// are virtual so that subclasses can supply real values.
        /// </summary>
        public virtual double FiderActiveResistance
        {
            get { return 0; }
        }

        public virtual double FiderReactiveResistance
        {
            get { return 0; }
        }

        public virtual bool IsKzProtectionDevice
        {
            get { return false; }
        }

        public virtual double GetTimeOff(double ikz)
        {
            return 0;
        }

        public double UpperDeltaU { get { return CalcResult.UpperDeltaU; } set { CalcResult.UpperDeltaU = value; } }
        
        public double FiderDeltaU { get { return CalcResult.FiderDeltaU; } set { CalcResult.FiderDeltaU = value; } }
        
        /// <summary>
        /// Empty hook for subclasses.
        /// </summary>
        public virtual void OnGroupBuild()
        {
            
        }

        public int ShellSecNum { get; set; }

        /// <summary>
        /// Equivalent to comparing FiderType with INPUT_FIDER; the GroupNumber setter uses it to
        /// choose the cable-out label.
        /// </summary>
        public bool IsInputFider()
        {
            if (FiderType == FiderTypeEnum.INPUT_FIDER)
                return true;
            return false;
        }

        /// <summary>
        /// Asks the owning board to renumber its groups with an empty argument; nothing happens if
        /// the owner is not a board.
        /// </summary>
        private void RenameParentFiders()
        {
            var mas = MainOwner as IFidersShell;
            if (mas != null)
                mas.RenumberGroups("");
        }

        /// <summary>
        /// Icon chosen per type, preferring an application-specific image from CaeFiderImage when
        /// one is set. A FiderType outside the three known values throws.
        /// </summary>
        public override Enum Image
        {
            get
            {
                switch (FiderType)
                {
                    case FiderTypeEnum.INPUT_FIDER:
                        {
                            if (CaeFiderImage.AppInImage != null)
                                return CaeFiderImage.AppInImage;
                            return Galmeria.ObjectLib.WireCommon.Images.InputFider;
                        }
                    case FiderTypeEnum.OUTPUT_FIDER:
                        {
                            if (CaeFiderImage.AppOutImage != null)
                                return CaeFiderImage.AppOutImage;
                            return Galmeria.ObjectLib.WireCommon.Images.OutputFider;
                        }
                    case FiderTypeEnum.SECTION_FIDER:
                        {
                            if (CaeFiderImage.AppSecImage != null)
                                return CaeFiderImage.AppSecImage;
                            return Galmeria.ObjectLib.WireCommon.Images.SectionFider;
                        }

                    default:
                        throw new Exception("Unknown FiderType");
                }
            }
        }

        /// <summary>
        /// Static, so a single creator is shared by every feeder instance.
        /// </summary>
        public static IElFiderCreator FiderCreatorService { get; set; }

    }
}
