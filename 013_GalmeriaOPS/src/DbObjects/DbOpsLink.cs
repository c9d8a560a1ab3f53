/*
 * Describes one connection type: a loop, an interface or a power link, together with its
 * addressing, topology, address-range and voltage settings. Category and GetDeviceSocketType are
 * both derived from LinkType and, for power links, ElLinkType. The context menu lets the user
 * attach device types as DbDeviceTypeKitItem children. SelectPredicate filters the picker so the
 * same type cannot be attached twice, and GetDeviceTypes reads the attached types back. Several
 * int *DbEnum properties give integer views of the enum fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Controls.UI;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Property = Galmeria.Reflection.PropertyAttribute;
using Data = Galmeria.Data.DataFieldPrimitiveAttribute;

namespace Galmeria.OPS.DbObjects
{
    [ItemSerializable]
    [DataType(Name = "OpsSlotSocket", Text = @"Типы подключений", Category = @"Типы")
    , DbConverter(typeof(DbOpsLinkConverter))]
    public class DbOpsLink : DbKit, INotSpecExtraEquipment
    {
        private string _dbName;
        private OpsTrainTopologyTypeEnum _busSlotType;
        /// <summary>
        /// Static, so one value is shared by every DbOpsLink instance; a SetEmptyObject call on any
        /// instance replaces it for all of them.
        /// </summary>
        private static IDbObject _dbEmptyRef;
        private DbOpsInterfaceType _interfaceType;
        private OpsLinkTypeEnum _linkType;
        private OpsAddressTypeEnum _addressType = OpsAddressTypeEnum.NOT_DEFINED;
        private bool _throughAddressing = true;
        /// <summary>
        /// The field initialisers here match the DefaultValue given in each property's attribute,
        /// so a fresh object starts with those same values.
        /// </summary>
        private int _addressCount = 128;
        private OpsAddressAnalougMarkType _addressAnalougMark = OpsAddressAnalougMarkType.T100_199;
        private int _rangeAnnStart = 1;
        private int _rangeAnnEnd = 99;
        private int _rangeAddressDevStart = 1;
        private int _rangeAddressDevEnd = 99;
        private ElLinkTypeEnum _elLinkType;
        private OpsSystemType _systemType = OpsSystemType.NO;

        public DbOpsLink()
        {
            IsCategorized = true;
        }

        /// <summary>
        /// Maps the link kind to a socket kind. BUS and INTERFACE map one-to-one, while POWER is
        /// split further by ElLinkType (INPUT to PW_INPUT, OUTPUT to PW_FIDER, SWITCH to
        /// PW_SWITCH). Any other combination throws ArgumentOutOfRangeException, including a value
        /// cast in through an int with no named enum member.
        /// </summary>
        public OpsBusSocketType GetDeviceSocketType()
        {
            switch (LinkType)
            {
                case OpsLinkTypeEnum.BUS:
                    return OpsBusSocketType.BUS;
                case OpsLinkTypeEnum.INTERFACE:
                    return OpsBusSocketType.INTERFACE;
                case OpsLinkTypeEnum.POWER:
                    switch (ElLinkType)
                    {
                        case ElLinkTypeEnum.INPUT:
                            return OpsBusSocketType.PW_INPUT;
                        case ElLinkTypeEnum.OUTPUT:
                            return OpsBusSocketType.PW_FIDER;
                        case ElLinkTypeEnum.SWITCH:
                            return OpsBusSocketType.PW_SWITCH;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns an empty list in read-only mode. Otherwise the list holds a single entry that
        /// opens the device-type picker.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var item = new List<ContextMenuCommandItem>();
            if (!isReadOnly)
            {
                var menuItem = new ContextMenuCommandItem("Добавить тип подключения")
                {
                    ToolTip = "Добавить тип подключения",
                    Image = OpsImages.AddContactGroup,
                };
                menuItem.ClickDelegate += AddDeviceTypeClick;
                item.Add(menuItem);
            }
            return item;
        }

        private void AddDeviceTypeClick(MenuItemClickEventArgs eventArgs)
        {
            // The picker is limited to DbOpsDeviceType and filtered by SelectPredicate, so types
            // already attached are not offered again.
            var deviceTypeObject = DataSource.UserSelect(typeof(DbOpsDeviceType), SelectPredicate, -1);

            // If the user cancels, or the selection is not a device type, the method returns
            // without changing Children.
            if (deviceTypeObject == null)
            {
                return;
            }

            var deviceType = deviceTypeObject.Object as DbOpsDeviceType;
            if (deviceType == null)
            {
                return;
            }
            var deviceTypeKitItem = new DbDeviceTypeKitItem { DeviceType = deviceType };
            Children.Add(deviceTypeKitItem);
        }

        /// <summary>
        /// Objects that are not a DbOpsDeviceType are let through. A device type is rejected when
        /// an existing kit child already holds a type with the same DbName, so matching is by name
        /// rather than by reference.
        /// </summary>
        private bool SelectPredicate(object obj)
        {
            var deviceType = obj as DbOpsDeviceType;
            if (deviceType == null)
            {
                return true;
            }
            var existDeviceTypes = GetChildren<DbDeviceTypeKitItem>();

            foreach (var dbDeviceTypeKitItem in existDeviceTypes)
            {
                if (dbDeviceTypeKitItem.DeviceType.DbName == deviceType.DbName)
                {
                    return false;
                }
            }
            return true;
        }

        public override Type ObjectType()
        {
            return typeof(OpsSlotSocket);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        /// <summary>
        /// Setting DbName also sets Text, so the tree label follows the name, and ToString returns
        /// the same value.
        /// </summary>
        [DataFieldPrimitive(Text = @"Имя", Name = @"DbName", Main = true, Category = "1. Параметры подключения")]
        [PropertyOrder(100)]
        public override string DbName
        {
            get { return _dbName; }
            set
            {
                _dbName = value;
                Text = value;
            }
        }

        [DataFieldParent(Name = "InterfaceType", Text = "Привязка к БД", Category = "1. Параметры подключения",
            Visible = false)]
        public virtual DbOpsInterfaceType InterfaceType
        {
            get { return _interfaceType; }
            set { _interfaceType = value; }
        }

        [PropertyOrder(102)]
        [DataFieldPrimitive(Name = @"SlotSocketType", Text = @"Тип подключения", Category = "1. Параметры подключения")]
        public OpsLinkTypeEnum LinkType
        {
            get { return _linkType; }
            // Category is derived from this value, so it is assigned through
            // SetCategoryChangedValue instead of a plain field write.
            set { SetCategoryChangedValue(ref _linkType, value); }
        }

        /// <summary>
        /// A plain cast in both directions with no range check. An int outside the enum is stored
        /// as-is, and GetDeviceSocketType or Category will throw on it later.
        /// </summary>
        public int LinkTypeDbEnum
        {
            get { return (int)LinkType; }
            set { LinkType = (OpsLinkTypeEnum)value; }
        }

        [DataFieldPrimitive(Name = "AddressType", Text = "Тип шлейфа", DefaultValue = OpsAddressTypeEnum.NOT_DEFINED, Category = "2. Параметры шлейфа")]
        [PropertyOrder(103)]
        [DynamicPropertyFilter("SlotSocketType", new[]{"0","BUS"})]
        public OpsAddressTypeEnum AddressType
        {
            get { return _addressType; }
            set { _addressType = value; }
        }

        public int AddressTypeDbEnum
        {
            get { return (int)AddressType; }
            set { AddressType = (OpsAddressTypeEnum)value; }
        }
        [DataFieldPrimitive(Name = "ThroughAddressing", Text = "Сквозная адресация всех устройств", DefaultValue = true, Category = "2. Параметры шлейфа")]
        [PropertyOrder(104)]
        [DynamicPropertyFilter("AddressType", new[] { "LINE", "2" })]
        [DynamicPropertyFilter("SlotSocketType", new[] { "0", "BUS" })]
        public bool ThroughAddressing
        {
            get { return _throughAddressing; }
            set { _throughAddressing = value; }
        }

        [PropertyOrder(105)]
        [DataFieldPrimitive(Name = "AddressCount", Text = "Количество адресов", DefaultValue = 128, Category = "2. Параметры шлейфа")]
        [DynamicPropertyFilter("SlotSocketType", new[] { "0", "BUS" })]
        [DynamicPropertyFilter("AddressType", new[] { "ADDRESS", "1", "LINE", "2" })]
        public int AddressCount
        {
            get { return _addressCount; }
            // Negative values are ignored silently and leave the previous count in place; zero is
            // accepted.
            set
            {
                if (value < 0) { return; }
                _addressCount = value;
            }
        }

        [PropertyOrder(106)]
        [DataFieldPrimitive(Name = @"BusSlotType", Text = @"Топология шлейфа", Category = "2. Параметры шлейфа")]
        [DynamicPropertyFilter("SlotSocketType", new[] { "0", "BUS" })]
        public OpsTrainTopologyTypeEnum BusSlotType
        {
            get { return _busSlotType; }
            set { _busSlotType = value; }
        }

        public int BusSlotTypeDbEnum
        {
            get { return (int)BusSlotType; }
            set { BusSlotType = (OpsTrainTopologyTypeEnum)value; }
        }
        [PropertyOrder(107)]
        [DynamicPropertyFilter("BusSlotType", "RING")]
        [DynamicPropertyFilter("SlotSocketType", new[] { "0", "BUS" })]
        public OpsAddressAnalougMarkType AddressAnalougMark
        {
            get { return _addressAnalougMark; }
            set { _addressAnalougMark = value; }
        }

        [PropertyOrder(300)]
        [DataFieldPrimitive(Name = "RangeAnnStart", Text = "Первый", DefaultValue = 1, Category = "3. Диапазон адресов для извещателей")]
        [DynamicPropertyFilter("ThroughAddressing", "False")]
        [DynamicPropertyFilter("SlotSocketType", new[] { "0", "BUS" })]
        [DynamicPropertyFilter("AddressType", new[] { "LINE", "2" })]
        public int RangeAnnStart
        {
            get { return _rangeAnnStart; }
            // The start must stay at or above zero and strictly below the current end, otherwise
            // the assignment is dropped without an error. Starting from the defaults 1..99,
            // setting the start to 150 is ignored; the end must be raised first, for example to
            // 200, and then 150 is accepted. The same order applies whenever properties are set
            // one after another, so the end should go first when both values move upward.
            set
            {
                if (value < 0) { return; }
                if (value >= _rangeAnnEnd) { return; }
                _rangeAnnStart = value;
            }
        }

        [PropertyOrder(301)]
        [DataFieldPrimitive(Name = "RangeAnnEnd", Text = "Последний", DefaultValue = 99, Category = "3. Диапазон адресов для извещателей")]
        [DynamicPropertyFilter("ThroughAddressing", "False")]
        [DynamicPropertyFilter("AddressType", new[] { "LINE", "2" })]
        [DynamicPropertyFilter("SlotSocketType", new[] { "0", "BUS" })]
        public int RangeAnnEnd
        {
            get { return _rangeAnnEnd; }
            // The end may equal the start but not go below it. With a start of 10, setting the end
            // to 5 is ignored, while 10 is kept.
            set
            {
                if (value < 0) { return; }
                if (value < _rangeAnnStart) { return; }
                _rangeAnnEnd = value;
            }
        }

        [PropertyOrder(400)]
        [DataFieldPrimitive(Name = "RangeAddressDevStart", Text = "Первый", DefaultValue = 1, Category = "4. Диапазон адресов для устройств")]
        [DynamicPropertyFilter("ThroughAddressing", "False")]
        [DynamicPropertyFilter("SlotSocketType", new[] { "0", "BUS" })]
        [DynamicPropertyFilter("AddressType", new[] { "LINE", "2" })]
        public int RangeAddressDevStart
        {
            get { return _rangeAddressDevStart; }
            // The device-address range follows the same rules as the detector range: the start
            // must be below the current end and neither value may be negative, and rejected values
            // leave the field unchanged.
            set
            {
                if (value < 0) { return; }
                if (value >= _rangeAddressDevEnd) { return; }
                _rangeAddressDevStart = value;
            }
        }

        [PropertyOrder(401)]
        [DataFieldPrimitive(Name = "RangeAddressDevEnd", Text = "Последний", DefaultValue = 99, Category = "4. Диапазон адресов для устройств")]
        [DynamicPropertyFilter("ThroughAddressing", "False")]
        [DynamicPropertyFilter("AddressType", new[] { "LINE", "2" })]
        [DynamicPropertyFilter("SlotSocketType", new[] { "0", "BUS" })]
        public int RangeAddressDevEnd
        {
            get { return _rangeAddressDevEnd; }
            // Accepts a value equal to the start, so a one-address range such as 5..5 is possible.
            // Values below the start or below zero are dropped.
            set
            {
                if (value < 0) { return; }
                if (value < _rangeAddressDevStart) { return; }
                _rangeAddressDevEnd = value;
            }
        }

        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = @"Назначение электропитания", Category = "1. Параметры подключения")]
        [DynamicPropertyFilter("SlotSocketType", new[] { "6", "POWER" })]
        public ElLinkTypeEnum ElLinkType
        {
            get { return _elLinkType; }
            // Like LinkType, this feeds Category and GetDeviceSocketType and is written through
            // SetCategoryChangedValue.
            set { SetCategoryChangedValue(ref _elLinkType, value); }
        }

        public int ElLinkTypeDbEnum
        {
            get { return (int)ElLinkType; }
            set { ElLinkType = (ElLinkTypeEnum)value; }
        }

        /// <summary>
        /// Persisted under the name SystemType but hidden. DbOpsLinkConverter reads this value and
        /// then resets it to NO.
        /// </summary>
        [DataFieldPrimitive(Name = "SystemType", DefaultValue = OpsSystemType.NO, Visible = false)]
        [PropertyOrder(108)]
        public OpsSystemType SystemTypeOld
        {
            get { return _systemType; }
            set { _systemType = value; }
        }

        public int SystemTypeOldDbEnum
        {
            get { return (int)SystemTypeOld; }
            set { SystemTypeOld = (OpsSystemType)value; }
        }

        [DataFieldPrimitive(Text = @"Диапазон напряжений, верхний, В", Category = "4. Электротехнические данные", DefaultValue = 30,
            Name = "TrainVoltage", Visible = false)]
        [PropertyOrder(109)]
        public double VoltageRangeUpper { get; set; }

        [DataFieldPrimitive(Text = @"Диапазон напряжений, нижний, В", Category = "4. Электротехнические данные", DefaultValue = 9,
            Visible = false)]
        [PropertyOrder(110)]
        public double VoltageRangeLower { get; set; }

        /// <summary>
        /// Picks the tree folder from LinkType. For POWER, the power folder gets a subfolder chosen
        /// by ElLinkType joined with a backslash, and an unknown ElLinkType falls back to the power
        /// folder alone instead of throwing. A LinkType outside the three cases throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override string Category
        {
            get
            {
                switch (LinkType)
                {
                    case OpsLinkTypeEnum.BUS:
                        return "Шлейфы";
                    case OpsLinkTypeEnum.INTERFACE:
                        return "Интерфейсы";
                    case OpsLinkTypeEnum.POWER:
                        var text = "Электропитание";
                        switch (ElLinkType)
                        {
                            case ElLinkTypeEnum.INPUT:
                                return string.Format("{0}\\{1}", text, "Вводы электропитания");
                            case ElLinkTypeEnum.OUTPUT:
                                return string.Format("{0}\\{1}", text, "Выводы электропитания");
                            case ElLinkTypeEnum.SWITCH:
                                return string.Format("{0}\\{1}", text, "Реле (Переключатели)");
                            default:
                                return text;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Collects the DeviceType of each DbDeviceTypeKitItem child in child order, skipping any
        /// the result already contains as judged by List.Contains.
        /// </summary>
        public List<DbOpsDeviceType> GetDeviceTypes()
        {
            var deviceTypes = new List<DbOpsDeviceType>();
            var deviceTypeKitItems = GetChildren<DbDeviceTypeKitItem>();
            foreach (var deviceTypeKitItem in deviceTypeKitItems)
            {
                if (!deviceTypes.Contains(deviceTypeKitItem.DeviceType))
                {
                    deviceTypes.Add(deviceTypeKitItem.DeviceType);
                }
            }
            return deviceTypes;
        }

        public override string ToString()
        {
            return DbName;
        }

        public override Enum Image
        {
            get { return OpsImages.SlotSocket; }
        }
    }
}
