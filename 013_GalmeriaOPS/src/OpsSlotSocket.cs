/*
 * Connects OPS devices through sockets that act as master and slave ends of bus, interface or
 * power links, with the kind taken from the DbOpsLink record in Db. AddSlave sends candidate
 * objects down one path per link kind. Each path filters them by address capacity, device type and
 * addressing mode, then AddFromLinkList picks a matching socket on the slave device.
 * AddSlaveToLink may ask the user for a wire, numbers the slave device and links the chosen
 * socket. The class also builds connection highlight sets and slave lists ordered by train number,
 * shows Db values in the property grid, and keeps an annunciator's only default socket from being
 * renamed or deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common.Nets;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Electrica;
using Galmeria.OPS.BusBuilder;
using Galmeria.OPS.DbObjects;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.OPS
{
    /// <summary>
    /// Registers the class under type code 5001 with the version constant below, and hides it from
    /// the symbol editor.
    /// </summary>
    [UgoType(5001, Text = "OpsSlotSocket (ОПС)", Version = version, IsVisibleInUgoEditor = false)]
    public class OpsSlotSocket
        : AcadData, IPort, IPortSlave, IPortMasterSlave, IPortArchitecture, IDbIdProvider, IStructureCompose, IAcadObject, Galmeria.Common.Nets.INode, IItemContainerOwner, INotifyPropertyChanged
    {
        public const int version = 16;

        #region .ctor

        public OpsSlotSocket()
        {
            // Starts with an empty cord so AddSlaveToLink can read UsingCord.DbId before any cord
            // is chosen.
            UsingCord = new ScsCord();

            // A new socket can act as either side of a connection; AddSlave does nothing unless
            // IsMaster is true.
            _isMaster = true;
            _isSlave = true;
        }

        #endregion .ctor

        #region Port

        public List<IPortSlave> Slaves
        {
            get
            {
                // A new list is built on each call, keeping only the SlaveList entries whose
                // RefObject implements IPortSlave, so its count can be lower than SlaveList.Count.
                var slaves = new List<IPortSlave>();
                foreach (var slave in SlaveList)
                {
                    var portSlave = slave.RefObject as IPortSlave;
                    if (portSlave != null)
                        slaves.Add(portSlave);
                }
                return slaves;
            }
        }

        public string GetPortName()
        {
            return Name;
        }

        private string _name;
        string IPort.OutLabel
        {
            get
            {
                // An empty TrainName falls back to "X". Without a parent OpsDevice only this bare
                // label is returned.
                var label = TrainName;
                if (string.IsNullOrEmpty(label))
                    label = "X";
                var device = ParentObject as OpsDevice;
                if (device == null)
                    return label;
                var mode = "";
                switch (Db.LinkType)
                {
                    case OpsLinkTypeEnum.BUS:
                        mode = "Шлейф №";
                        break;
                    case OpsLinkTypeEnum.INTERFACE:
                        mode = "Интерфейс №";
                        break;
                    // Power links add no mode text, so a device titled "P1" with TrainName "3"
                    // gives "P1: 3".
                    case OpsLinkTypeEnum.POWER:
                        return string.Format("{0}: {1}{2}", device.TitleName, mode, label);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                return string.Format("{0}: {1}{2}", device.TitleName, mode, label);
            }
        }

        public void Remove(List<AcadMasterSlaveObject> objList)
        {
            foreach (var obj in objList)
            {
                // For a device, every one of its ports is removed from this socket's slaves. A
                // socket in the list is removed directly, and other objects are ignored.
                var devide = obj as OpsDevice;
                if (devide != null)
                {
                    foreach (var port in devide.PortList)
                    {
                        RemoveSlave((AcadMasterSlaveObject)port);
                    }
                }
                var slot = obj as OpsSlotSocket;
                if (slot != null)
                    RemoveSlave(slot);
            }
        }

        public void AddSlave(List<AcadMasterSlaveObject> slaveList)
        {
            // Only a master socket accepts slaves. An unknown link kind throws.
            if (!IsMaster)
                return;
            switch (Db.LinkType)
            {
                case OpsLinkTypeEnum.BUS:
                    AddToBus(slaveList);
                    break;
                case OpsLinkTypeEnum.INTERFACE:
                    AddToInterface(slaveList);
                    break;
                case OpsLinkTypeEnum.POWER:
                    AddToElectricSupply(slaveList);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void AddToElectricSupply(IEnumerable<AcadMasterSlaveObject> slaveList)
        {
            foreach (var obj in slaveList)
            {
                // Objects that are not bus devices are skipped. FindSuitableLink then accepts only
                // the device's INPUT or SWITCH power sockets.
                var busDevice = obj as IBusDevice;
                if (busDevice == null)
                    continue;
                AddFromLinkList(busDevice, OpsLinkTypeEnum.POWER);
            }
        }

        private void AddToBus(IEnumerable<AcadMasterSlaveObject> slaveList)
        {
            foreach (var obj in slaveList)
            {
                // Capacity is checked against SlaveList.Count before each object. Once it is full,
                // return drops the rest of the list, since SlaveList grows as each add succeeds.
                if (Db.AddressType == OpsAddressTypeEnum.ADDRESS)
                {
                    if (SlaveList.Count >= Db.AddressCount)
                        return;
                }
                else if (Db.AddressType == OpsAddressTypeEnum.LINE)
                {
                    if (Db.ThroughAddressing)
                    {
                        if (SlaveList.Count >= Db.AddressCount)
                            return;
                    }
                    else
                    {
                        // Without through addressing the limit is the sum of both range widths,
                        // for example annunciators 1..10 and devices 1..5 give 9 + 4 = 13 slots. A
                        // negative width skips only this object, and the loop goes on.
                        var annCount = Db.RangeAnnEnd - Db.RangeAnnStart;
                        var devCount = Db.RangeAddressDevEnd - Db.RangeAddressDevStart;
                        if (annCount < 0 || devCount < 0)
                            continue;
                        if (SlaveList.Count >= annCount + devCount)
                            return;
                    }
                }

                // A linear complex joins the bus through its sender child. Without a sender,
                // nothing is added.
                if (obj is OpsLinearFpsComplex)
                {
                    AddSlaveLinearSensor(obj as OpsLinearFpsComplex);
                    continue;
                }

                // A failed cast gives null, which AddOpsDeviceToBus ignores.
                AddOpsDeviceToBus(obj as IBusDevice);
            }
        }

        private void AddSlaveLinearSensor(OpsLinearFpsComplex opsLinearFpsComplex)
        {
            var sensorSender = opsLinearFpsComplex.GetChild<OpsLinearSensorSender>(typeof(OpsLinearSensorSender));
            if (sensorSender == null)
                return;

            AddOpsDeviceToBus(sensorSender);
        }

        private void AddOpsDeviceToBus(IBusDevice device)
        {
            if (device == null)
                return;
            // The device type is checked before addressing. Devices whose Db is not an
            // IAddressDevice skip the addressing rules below.
            if (!CheckDeviceType(device))
                return;

            var addressDevice = device.Db as IAddressDevice;
            if (addressDevice != null)
            {
                switch (Db.AddressType)
                {
                    case OpsAddressTypeEnum.NOT_DEFINED:
                        break;
                    // A non-addressed line rejects addressed and addressed-analog devices. Any
                    // other address type passes.
                    case OpsAddressTypeEnum.NOT_ADDRESS:
                        switch (addressDevice.AddressType)
                        {
                            case OpsAddressAnnunciatorTypeEnum.ADDRESS:
                            case OpsAddressAnnunciatorTypeEnum.ADDRESS_ANALOGOUS:
                                return;
                        }
                        break;
                    // An addressed line needs an ADDRESS device that uses at least one address. A
                    // LINE socket rejects only EMPTY devices, and NOT_DEFINED accepts every
                    // device.
                    case OpsAddressTypeEnum.ADDRESS:
                        if (addressDevice.AddressType != OpsAddressAnnunciatorTypeEnum.ADDRESS)
                            return;
                        if (addressDevice.UsedAddressCount <= 0)
                            return;
                        break;
                    case OpsAddressTypeEnum.LINE:
                        if (addressDevice.AddressType == OpsAddressAnnunciatorTypeEnum.EMPTY)
                            return;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            AddFromLinkList(device, OpsLinkTypeEnum.BUS);
        }

        private bool CheckDeviceType(IBusDevice device)
        {
            // Control devices, bus end devices and everything under a short-circuit protection
            // device are accepted with no type check.
            if (device is OpsControlDevice)
                return true;
            if (MainAcadNodeOwner is OpsShortCircuitProtectionDevice)
                return true;
            if (device is OpsBusEndDevice)
                return true;

            // A device record with no type information, or a link that lists no types, also
            // accepts the device. Otherwise its DeviceType DbId must match one listed type, and a
            // null DeviceType fails.
            var typerDevice = device.Db as IDeviceType;
            if (typerDevice == null)
                return true;
            var deviceTypes = Db.GetDeviceTypes();
            if (deviceTypes.Count == 0)
                return true;
            if (typerDevice.DeviceType != null)
                foreach (var deviceType in deviceTypes)
                {
                    if (deviceType.DbId == typerDevice.DeviceType.DbId)
                        return true;
                }
            return false;
        }

        private void AddToInterface(IEnumerable<AcadMasterSlaveObject> slaveList)
        {
            foreach (var obj in slaveList)
            {
                var device = obj as IBusDevice;
                if (device == null)
                    continue;
                AddOpsDeviceToInterface(device);
            }
        }

        private void AddOpsDeviceToInterface(IBusDevice device)
        {
            // A device is not connected to the device that owns this socket.
            if (device == MainOwner)
                return;
            // A short-circuit protection device is linked through its first socket child, with no
            // search for a suitable socket and no dialog.
            if (device is OpsShortCircuitProtectionDevice)
            {
                var shortCircuit = device.GetChild<OpsSlotSocket>(typeof(OpsSlotSocket));
                if (shortCircuit == null)
                    return;
                AddSlaveToLink(device, shortCircuit);
            }
            else
                AddFromLinkList(device, OpsLinkTypeEnum.INTERFACE);
        }

        private void AddFromLinkList(IBusDevice device, OpsLinkTypeEnum linkType)
        {
            // Steps, in order: collect candidate sockets and stop if there are none; use an input
            // socket if there is one; use the only candidate if there is just one; otherwise let
            // the user pick. A pick that is cancelled or not among the candidates connects
            // nothing.
            var linkList = FindSuitableLink(Db, linkType, device);
            if (linkList.Count == 0)
                return;
            var input = GetInputSocket(linkList);
            if (input != null)
            {
                AddSlaveToLink(device, input);
                return;
            }
            if (linkList.Count == 1)
            {
                AddSlaveToLink(device, linkList[0]);
                return;
            }
            var futureSlave = GetLinkFromDialog(device);
            if (futureSlave == null)
                return;
            if (!linkList.Contains(futureSlave))
                return;
            AddSlaveToLink(device, futureSlave);
        }

        private OpsSlotSocket GetInputSocket(IEnumerable<OpsSlotSocket> list)
        {
            // Returns the first input socket in list order, or null when none is marked IsInput.
            return list.FirstOrDefault(opsSlotSocket => opsSlotSocket.IsInput);
        }

        private List<OpsSlotSocket> FindSuitableLink(DbOpsLink link, OpsLinkTypeEnum linkType, IBusDevice device)
        {
            var links = device.GetSocketByType(linkType);
            var randomList = new List<OpsSlotSocket>();
            foreach (var opsSlotSocket in links)
            {
                // Power sockets qualify by electrical role (INPUT or SWITCH) alone, whatever their
                // link record is.
                if (linkType == OpsLinkTypeEnum.POWER)
                {
                    if (opsSlotSocket.Db.ElLinkType == ElLinkTypeEnum.INPUT || opsSlotSocket.Db.ElLinkType == ElLinkTypeEnum.SWITCH)
                        randomList.Add(opsSlotSocket);
                    continue;
                }
                // For bus and interface links, a socket qualifies when its link record's DbId is
                // -1 or equals this socket's link record DbId.
                if (opsSlotSocket.Db.DbId == -1)
                    randomList.Add(opsSlotSocket);
                else if (opsSlotSocket.Db.DbId == link.DbId)
                    randomList.Add(opsSlotSocket);
            }
            return randomList;
        }

        private OpsSlotSocket GetLinkFromDialog(IBusDevice opsDevice)
        {
            using (var form = new TreePropertyPageForm())
            {
                // Shows a modal tree of the device's properties so the user can choose one of its
                // sockets. The form is disposed when the using block ends.
                form.SetFilter(OpsModule.PropPageFilter.PropGridTreeFilter);
                form.SetRoot(opsDevice);
                form.ShowDialog();
                // The device is saved after the dialog closes whether or not a socket was chosen.
                opsDevice.Save();
                return form.SelectedItem as OpsSlotSocket;
            }
        }

        private void AddSlaveToLink(IBusDevice slaveDevice, OpsSlotSocket futureSlave)
        {
            // A wire is requested only for the first slave and only while no cord is set (DbId <=
            // 0). Cancelling leaves UsingCord unchanged, and the slave is still linked.
            if (SlaveList.Count == 0 && UsingCord.DbId <= 0)
            {
                var source = AddIn.GetActiveSource(typeof(ElWire));
                if (source != null)
                {
                    var dbObject = source.UserSelect(typeof(ElWire), -1);
                    if (dbObject != null && dbObject.Object is ElWire)
                        UsingCord.DbId = ((ElWire)dbObject.Object).DbId;
                }
            }

            //назначение номеров шлейфа либо номера БЛС относительно розетки к которой был произведен коннект
            var device = slaveDevice as OpsDevice;
            if (device != null)
            {
                // The train number is computed before the new socket joins, so it comes after the
                // numbers already in use. Any earlier TrainNumber on the device is overwritten.
                device.TrainNumber = GetFreeTrainNumber();
            }

            // A controller number is given only when the controller has none yet.
            if (slaveDevice is OpsController && string.IsNullOrEmpty((slaveDevice as OpsController).ControlDeviceNumber))
            {
                (slaveDevice as OpsController).ControlDeviceNumber = GetFreeControllerNumber();
            }

            // The slave is saved before the link is made.
            slaveDevice.SaveMe();
            AddSlave(futureSlave);
        }

        private string GetFreeControllerNumber()
        {
            // Collects the distinct numeric ControlDeviceNumber values of controllers that own
            // current slaves. Values that are not numbers are ignored.
            var numbers = new List<int>();
            foreach (var obj in Slaves)
            {
                var objDevice = obj as AcadObject;
                if (objDevice != null)
                {
                    var controller = objDevice.ParentObject as OpsController;
                    if (controller != null)
                    {
                        var numberInt32 = 0;
                        if (int.TryParse(controller.ControlDeviceNumber, out numberInt32) && !numbers.Contains(numberInt32))
                        {
                            numbers.Add(numberInt32);
                        }
                    }
                }
            }
            // Returns max + 1 and leaves gaps unused, for example "2", "5" and "x" give "6". With
            // no numbers it returns "1".
            if (numbers.Count == 0)
                return "1";
            numbers.Sort();
            return (numbers[numbers.Count - 1] + 1).ToString();
        }

        private int GetFreeTrainNumber()
        {
            // Same scheme for the TrainNumber of each slave's parent OpsDevice, for example 1 and
            // 3 give 4, and no slaves give 1.
            var numbers = new List<int>();
            foreach (var obj in Slaves)
            {
                var objDevice = obj as AcadObject;
                if (objDevice!=null)
                {
                    var device = objDevice.ParentObject as OpsDevice;
                    if (device != null && !numbers.Contains(device.TrainNumber))
                    {
                        numbers.Add(device.TrainNumber);
                    }
                }
            }
            if (numbers.Count == 0)
                return 1;
            numbers.Sort();
            return numbers[numbers.Count-1] + 1;
        }


        public ConnectHighlightInfo GetHighlightInfo()
        {
            var info = new ConnectHighlightInfo();
            // Green marks the device that owns this socket. Yellow marks devices on its other
            // master sockets. Yellow-green marks this socket's slave owners.
            info.GreenObjects.Add(MainOwner.AcId);
            HighlightNeigbouringSlaves(info);

            foreach (AcadObject obj in Slaves)
            {
                var objOwner = obj.MainOwner;
                if (objOwner != null)
                {
                    info.YellowGreenObjects.Add(objOwner.AcId);
                }
                // A linear complex also highlights its receiver, since only the sender is
                // connected on the bus.
                if (objOwner is OpsLinearFpsComplex) // доп подсвечивание для линейных компонентов
                {
                    var fps = objOwner as OpsLinearFpsComplex;
                    var receiver = fps.GetChild<OpsLinearSensorReceiver>(typeof(OpsLinearSensorReceiver));
                    if (receiver != null)
                        info.YellowGreenObjects.Add(receiver.AcId);
                }
            }
            return info;
        }

        private void HighlightNeigbouringSlaves(ConnectHighlightInfo info)
        {

            // Runs only when this socket's owner is an OpsDevice.
            var device = MainAcadNodeOwner as OpsDevice;
            if (device == null)
                return;

            foreach (var slotSocket in device.GetMasterSlotSockets())
            {
                // This socket is skipped so its own slaves keep the yellow-green mark set by the
                // caller. The deep list also reaches devices behind short-circuit protection
                // devices.
                if (slotSocket != this)
                    foreach (var slaveDevice in slotSocket.GetSlaveDevicesByNumberDeep())
                    {
                        info.YellowObjects.Add(slaveDevice.MainAcadNodeOwner.AcId);
                    }
            }
        }

        private static bool IsDefaultSocket(OpsAnnunciator annunciator, OpsSlotSocket slotSocket)
        {
            // True only when the parent is an annunciator, this socket's link is the empty record,
            // and this socket is the annunciator's only socket child. That socket cannot be
            // deleted, and its name cannot be changed.
            if (annunciator == null)
                return false;
            if (DbOpsLink.EmptyObjRef == slotSocket.Db)
            {
                var list = annunciator.GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket));
                if (list.Count == 1)
                {
                    return list[0] == slotSocket;
                }
            }
            return false;
        }

        void IAcadObject.Delete()
        {
            // Deleting the default socket is silently ignored.
            if (IsDefaultSocket(ParentObject as OpsAnnunciator, this))
                return;
            base.Delete();
        }

        #endregion Port

        [SpecField(Text = "Привязка к БД")]
        public DbOpsLink Db
        {
            // The cast gives null when DbRef holds another record type.
            get { return DbRef as DbOpsLink; }
        }

        protected override IDbObject EmptyDbRef()
        {
            // Also defines DbIdType, as the runtime type of this empty record.
            return DbOpsLink.EmptyObjRef;
        }

        /// <summary>
        /// Выбранное имя розетки
        /// </summary>
        [PropertyOrder(100)]
        [UgoProperty]
        [Property(Text = "Имя", Category = "1. Характеристики")]
        public string Name
        {
            get { return _name; }
            set
            {
                // Setting Name also sets TitleName. Both are ignored for the default socket.
                if (IsDefaultSocket(ParentObject as OpsAnnunciator, this))
                    return;
                _name = value;
                TitleName = _name;
            }
        }

        public override string TitleName
        {
            get { return base.TitleName; }
            set
            {
                // The same guard applies when the title is set directly and not through Name.
                if (IsDefaultSocket(ParentObject as OpsAnnunciator, this))
                    return;
                base.TitleName = value;
            }
        }

        private OpsAddressAnalougMarkType _addressAnalougMark = OpsAddressAnalougMarkType.T100_199;

        [UgoProperty]
        public OpsAddressAnalougMarkType AddressAnalougMark
        {
            get { return _addressAnalougMark; }
            set { _addressAnalougMark = value; }
        }

        [Property(Visible = false)]
        public bool IsSlotMaster
        {
            get
            {
                // True when the socket has no master.
                if (Master != null)
                    return false;
                return true;
            }
        }

        public bool IsSlotSlave
        {
            get
            {
                // True when the socket has no slaves.
                if (SlaveList.Count != 0)
                    return false;
                return true;
            }
        }

        [PropertyOrder(104)]
        public double CableLengthPrp
        {
            // Converts CableLength to the unit shown in the grid by dividing by 1000 and rounding
            // to two places, for example 1500 gives 1.5.
            get { return Math.Round(CableLength / 1000, 2); }
        }

        private double _cableLength = 0;

        [UgoProperty]
        public double CableLength // в мм
        {
            get { return _cableLength; }
            set { _cableLength = value; }
        }

        public List<OpsSlotSocket> GetSlaveSockets()
        {
            // Keeps only the slaves that are sockets themselves, in Slaves order.
            var sockets = new List<OpsSlotSocket>();
            foreach (var obj in Slaves)
            {
                if (obj is OpsSlotSocket)
                    sockets.Add(obj as OpsSlotSocket);
            }
            return sockets;
        }

        [Property(Text = "Используемый кабель:", Category = "2. Подключение")]
        [DynamicPropertyFilter("HasSlaveSlots", "True")]
        [PropertyOrder(103)]
        [UgoProperty]
        [Editor(typeof(Galmeria.Data.DbEditorNewObject), typeof(System.Drawing.Design.UITypeEditor))]
        public ScsCord UsingCord
        {
            // Shown in the grid only while the socket has slaves. AddSlaveToLink fills its DbId
            // for the first connection.
            get;
            set;
        }

        [Property(Text = "HasSlaveSlots", Visible = false)]
        public bool HasSlaveSlots
        {
            get
            {
                // Used by the property filters: the cord, train name and slave count show only
                // while SlaveList has entries.
                if (SlaveList.Count != 0)
                    return true;
                return false;
            }
        }


        /// <summary>
        /// Used by OutLabel, where an empty value is shown as "X".
        /// </summary>
        [OpsExtendedCableDicField(Text = "Номер шлейфа")]
        [Property(Text = "Номер шлейфа", Category = "1. Характеристики")]
        [UgoProperty]
        [DynamicPropertyFilter("HasSlaveSlots", "True")]
        [PropertyOrder(102)]
        [OpsTrainTableField(Text = "Номер шлейфа")]
        public string TrainName { get; set; }

        [PropertyOrder(105)]
        [Property(Text = "Кол-во подключенных устройств, шт.", Description = "Количество подключенных устройств, шт.", Category = "2. Подключение", ReadOnly = true)]
        [DynamicPropertyFilter("HasSlaveSlots", "True")]
        public int SlaveNumber
        {
            get { return SlaveList.Count; }
        }

        private bool _isInput = false;

        /// <summary>
        /// AddFromLinkList prefers input sockets. An input socket can be removed from the structure
        /// only under a control device.
        /// </summary>
        [UgoProperty]
        public bool IsInput
        {
            get { return _isInput; }
            set { _isInput = value; }
        }

        public override Enum Image
        {
            get
            {
                // Bus sockets use a fixed image, and power sockets use an image for their
                // electrical role. Interface sockets and other power roles fall back to the
                // record's image.
                if (Db.LinkType == OpsLinkTypeEnum.BUS)
                    return OpsImages.SlotSocket;
                if (Db.LinkType == OpsLinkTypeEnum.POWER)
                {
                    switch (Db.ElLinkType)
                    {
                        case ElLinkTypeEnum.INPUT:
                            return Galmeria.CAE.Images.Inlet32x32;
                        case ElLinkTypeEnum.OUTPUT:
                            return Galmeria.CAE.Images.Outlet32x32;
                        case ElLinkTypeEnum.SWITCH:
                            return Galmeria.CAE.Images.PassThrowLink32x32;
                    }
                }
                return Db.Image;
            }
        }

        public string SlaveName
        {
            get
            {
                // Linear complexes are named by their label, and sockets without a device parent
                // by Name. A device with one socket uses its title, otherwise "title [Name]", for
                // example "D1 [A]".
                var linear = MainOwner as OpsLinearFpsComplex;
                if (linear != null)
                    return linear.Label;
                var device = ParentObject as OpsDevice;
                if (device == null)
                    return Name;

                var sockets = (ParentObject as OpsDevice).GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket));

                if (sockets.Count == 1)
                    return device.TitleName;
                return device.TitleName + " [" + Name + "]";
            }
        }

        public string SlaveDbName
        {
            // Always an empty string.
            get { return ""; }
        }

        public object SlaveOwner
        {
            get { return MainOwner; }
        }

        /// <summary>
        /// Цвет отображаемого текста
        /// </summary>
        public override CwColor TextColor
        {
            get
            {
                // Bus and interface sockets use green text. Power sockets keep the base color.
                if (Db.LinkType == OpsLinkTypeEnum.BUS)
                    return CwColors.Green;
                if (Db.LinkType == OpsLinkTypeEnum.INTERFACE)
                    return CwColors.Green;
                return base.TextColor;
            }
        }

        /// <summary>
        /// Starts at -1 and is returned by GetDbId.
        /// </summary>
        private int _dbId = -1;

        [TypeConverter(typeof(DbIdConverter))]
        [UgoProperty]
        [PropertyOrder(101)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int DbId
        {
            get { return _dbId; }
            set { _dbId = value; }
        }

        public Type DbIdType
        {
            get { return EmptyDbRef().GetType(); }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// Sockets cannot take children or be moved up or down in the structure.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj
        {
            get
            {
                return false;
            }
        }

        bool IStructureCompose.IsCanRemoveObj
        {
            get
            {
                // Removal is always allowed under a control device. Otherwise only sockets not
                // marked IsInput can be removed.
                if (ParentObject is IControlDevice)
                    return true;
                return !_isInput;
            }
        }

        bool IStructureCompose.IsCanUpObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanDownObj
        {
            get { return false; }
        }


        /// <summary>
        /// возвращать кабель на устройство
        /// </summary>
        [PropertyOrder(106)]
        [UgoProperty(DefValue = true)]
        [DynamicPropertyFilter("IsMasterCommutationDevice", "True")]
        [Property(Text = "Возвращать кабель", Category = "2. Подключение")]
        public bool ReturnCable
        {
            get { return _returnCable; }
            set { _returnCable = value; }
        }

        private bool _returnCable = true;

        /// <summary>
        /// Always false, and its setter ignores values. This is the value the ReturnCable display
        /// filter compares against.
        /// </summary>
        [Property(Visible = false)]
        public bool IsMasterCommutationDevice { get { return false; }set { } }

        [PropertyOrder(106)]
        [Property(Text = "Тип подключения", Category = "1. Характеристики", ReadOnly = true)]
        public OpsLinkTypeEnum SlotSocketTypePrp
        {
            // These read-only mirrors of the link record have empty setters, so the grid cannot
            // change them. The filters on the next properties use this value.
            get { return Db.LinkType; }
            set { }
        }


        [PropertyOrder(107)]
        [DynamicPropertyFilter("SlotSocketTypePrp", new[] { "0", "BUS" })]
        [Property(Text = "Тип шлейфа", Category = "1. Характеристики", ReadOnly = true)]
        public OpsAddressTypeEnum AddressType
        {
            get { return Db.AddressType; }
            set { }
        }

        [DynamicPropertyFilter("SlotSocketTypePrp", new[] { "0", "BUS" })]
        [Property(Text = "Типы устройств для подключения", Category = "1. Характеристики", ReadOnly = true)]
        [PropertyOrder(108)]
        public List<string> DeviceTypes
        {
            get
            {
                var list = new List<string>();
                // Lists the names of the device types the link accepts. An empty list means
                // CheckDeviceType accepts any type.
                foreach (var dType in Db.GetDeviceTypes())
                {
                    list.Add(dType.DbName);
                }
                return list;
            }
            set { }
        }

        [DynamicPropertyFilter("SlotSocketTypePrp", new[] { "0", "BUS" })]
        [Property(Text = "Топология шлейфа", Category = "1. Характеристики", ReadOnly = true)]
        [PropertyOrder(109)]
        public OpsTrainTopologyTypeEnum BusSlotTypePrp
        {
            get { return Db.BusSlotType; }
            set { }
        }

        [PropertyOrder(108)]
        [DynamicPropertyFilter("SlotSocketTypePrp", new[] { "5", "INTERFACE" })]
        [Property(Text = "Тип интерфейса", Category = "1. Характеристики", ReadOnly = true)]
        public string InterfaceType
        {
            get { return Db.DbName; }
            set { }
        }

        public List<OpsSlotSocket> GetSlaveSlotsByNumber()
        {
            // Slave sockets are ordered by their device's TrainNumber. A taken key moves to the
            // next free one, for example two devices at 3 get keys 3 and 4. Sockets without an
            // OpsDevice parent are left out.
            var sortOrder = new SortedDictionary<int, OpsSlotSocket>();
            var slaveSockets = GetSlaveSockets();
            foreach (var input in slaveSockets)
            {
                var device = input.ParentObject as OpsDevice;
                if (device != null)
                {
                    var trainNumber = device.TrainNumber;
                    while (sortOrder.ContainsKey(trainNumber))
                    {
                        trainNumber++;
                    }
                    sortOrder.Add(trainNumber, input);
                    // The device is saved only when its key had to move. TrainNumber itself is not
                    // changed here.
                    if(trainNumber != device.TrainNumber)
                        device.SaveMe();// обновление на всякий случай, только в том случае, если значение изменилось

                }
            }
            return new List<OpsSlotSocket>(sortOrder.Values);
        }

        public List<OpsDevice> GetSlaveDevicesByNumberDeep()
        {
            var slaveSockets = GetSlaveSlotsByNumber();
            var list = new List<OpsDevice>();
            foreach (var slaveSocket in slaveSockets)
            {
                // Depth first: after each short-circuit protection device come the devices on its
                // own master sockets, recursively, so the order follows the chain.
                list.Add(slaveSocket.ParentObject as OpsDevice);
                var shortCircuit = slaveSocket.ParentObject as OpsShortCircuitProtectionDevice;
                if (shortCircuit != null)
                {
                    var shortDevice = slaveSocket.ParentObject as OpsDevice;
                    var shortSockets = shortDevice.GetMasterSlotSockets();
                    foreach (var socket in shortSockets)
                    {
                        foreach (var device in socket.GetSlaveDevicesByNumberDeep())
                        {
                            list.Add(device);
                        }
                    }
                }
            }
            return list;
        }

        private ClearableSetNull<OpsBusNet> _busNet = new ClearableSetNull<OpsBusNet>(null);

        public OpsBusNet BusNet
        {
            get { return _busNet.Value; }
            set { _busNet.Value = value; }
        }

        public override string ToString()
        {
            return TitleName;
        }

        public static double GetSafeLength(double length)
        {
            // Adds the cord safety percentage and rounds up, for example with a coefficient of 10
            // a length of 123.4 gives 135.74, then 136.
            var safeLength = length * (1 + ScsCord.SafeCoefStatic / 100d);
            return Math.Ceiling(safeLength);
        }
    }
}
