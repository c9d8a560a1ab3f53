/*
 * Shared OPS enums for sensors, contacts, sockets, controllers, devices, addresses, notifiers and
 * systems, plus small interfaces for control devices, letter codes, address counts and a creator
 * that maps an AcadObject and kit items to AcadObjects. Most enums carry a Reflection.Enum
 * attribute that pairs members with Russian text. The attribute's listing order need not match
 * numeric order, and some members get no text. Where values are implicit they follow declaration
 * order, so inserting a member shifts every later value.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.OPS.DbObjects;
using Galmeria.Reflection;

namespace Galmeria.OPS
{
	[Reflection.Enum(
		OpsAnnunciatorTypeEnum.FIRE_SECURITY_SENSOR,  "Охранно-пожарный",
		OpsAnnunciatorTypeEnum.FIRE_SENSOR,           "Пожарный",
		OpsAnnunciatorTypeEnum.SECURITY_SENSOR,       "Охранный")]
	public enum OpsAnnunciatorTypeEnum                    
	{
		/// <summary>
		/// The attribute lists FIRE_SECURITY_SENSOR first, but values follow member order:
		/// FIRE_SENSOR 0, SECURITY_SENSOR 1, FIRE_SECURITY_SENSOR 2.
		/// </summary>
		FIRE_SENSOR,
		SECURITY_SENSOR,
		FIRE_SECURITY_SENSOR,
	}

	[Reflection.Enum(
		OpsBusContactType.NORMALLY_CLOSED,	"Нормально замкнутые",
		OpsBusContactType.NORMALLY_OPEN,		"Нормально разомкнутые",
		OpsBusContactType.SENSOR_SUPPLY,		"Токопотребляющие")]
	public enum OpsBusContactType
	{
		NORMALLY_CLOSED,
		NORMALLY_OPEN,
		SENSOR_SUPPLY,
	}

	/// <summary>
	/// There is no Enum attribute, so these members have no paired text; NONE is 0 and is therefore
	/// the default of an unset field.
	/// </summary>
	public enum OpsBusSocketType
	{
		NONE,
		BUS,
		INTERFACE,
		PW_FIDER,
		PW_INPUT,
		PW_SWITCH
	}

	[Reflection.Enum(
		OpsCameraTypeEnum.COMLEX,		"Камера + Объектив",
		OpsCameraTypeEnum.MONOBLOCK,	"Моноблок")]
	public enum OpsCameraTypeEnum
	{
		COMLEX = 0,
		MONOBLOCK
	}

	[Reflection.Enum(
		OpsCommutationDeviceEnum.KZ_PROTECT_DEVICE,	"Устройство защиты от КЗ",
		OpsCommutationDeviceEnum.UNSOLDER_BOX,		"Распаечная коробка")]
	public enum OpsCommutationDeviceEnum
	{
		/// <summary>
		/// UNSOLDER_BOX is 0 and KZ_PROTECT_DEVICE is 1, the reverse of the order in the attribute.
		/// </summary>
		UNSOLDER_BOX,
		KZ_PROTECT_DEVICE,
	}

	[Reflection.Enum(
		OpsCommutationDeviceTypeEnum.BRANCH,			"Ответвление",
		OpsCommutationDeviceTypeEnum.TRAIN_SPLITTER,	"Разделитель шлейфов")]
	public enum OpsCommutationDeviceTypeEnum
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 matches no member; BRANCH is 1 and
		/// TRAIN_SPLITTER is 2.
		/// </summary>
		BRANCH = 1,
		TRAIN_SPLITTER,
	}

	[Reflection.Enum(
		OpsContactTypeEnum.IN,		"Входящий",
		OpsContactTypeEnum.OUT,		"Отходящий",
		OpsContactTypeEnum.THROUGH,	"Сквозной",
		OpsContactTypeEnum.NOT_USED,	"Не используется")]
	public enum OpsContactTypeEnum
	{
		IN,
		OUT,
		THROUGH,
		NOT_USED,
	}

	[Reflection.Enum(
		OpsControlAndOperationDeviceTypeEnum.CONTROL_MODULE,		"Модуль контроля",
		OpsControlAndOperationDeviceTypeEnum.OPERATION_MODULE,	"Модуль управления",
		OpsControlAndOperationDeviceTypeEnum.START_MODULE,		"Модуль пуска",
		OpsControlAndOperationDeviceTypeEnum.ADDRESS_MODULE,		"Адресный модуль",
		OpsControlAndOperationDeviceTypeEnum.OTHER,				"Пользовательский тип")]
	public enum OpsControlAndOperationDeviceTypeEnum
	{
		CONTROL_MODULE = 0,
		OPERATION_MODULE,
		START_MODULE,
		/// <summary>
		/// OTHER is 3, and ADDRESS_MODULE, which the attribute lists before it, is 4.
		/// </summary>
		OTHER,
		ADDRESS_MODULE,
	}

	[Reflection.Enum(
		OpsControllerTypeEnum.TRAIN_OF_ALARM,			"Контроллер шлейфа сигнализации",
		OpsControllerTypeEnum.TRAIN_OF_ADDRESS_ANALOGOUS,"Контроллер адресно-аналогового шлейфа",
		OpsControllerTypeEnum.ACCESS_CONTROL,			"СКУД",
		OpsControllerTypeEnum.EXUCUTIVE_DEVICE,		"Контроллер исполнительных устройств",
		OpsControllerTypeEnum.DASHBOARD,				"Пульт управления",
		OpsControllerTypeEnum.INDICATOR_PANEL,		"Индикаторная панель",
		OpsControllerTypeEnum.TRANSDUCER_INTERFACES,	"Преобразователь интерфейсов",
		OpsControllerTypeEnum.ADDRESS_REAMER,         "Адресный расширитель",
		OpsControllerTypeEnum.ENCRYPTION_DEVICE,      "Шифроустройство",
		OpsControllerTypeEnum.DECRYPTION_DEVICE,      "Дешифратор",
		OpsControllerTypeEnum.SOUND_AMPLIFIER,		"Усилитель звука",
		OpsControllerTypeEnum.OTHER,					"Пользовательский тип")]
	public enum OpsControllerTypeEnum
	{
		TRAIN_OF_ALARM,
		TRAIN_OF_ADDRESS_ANALOGOUS,
		ACCESS_CONTROL,
		EXUCUTIVE_DEVICE,
		DASHBOARD,
		INDICATOR_PANEL,
		TRANSDUCER_INTERFACES,
		/// <summary>
		/// OTHER sits at 7, so ADDRESS_REAMER through SOUND_AMPLIFIER take 8 to 11, and inserting a
		/// member above OTHER would shift all of them.
		/// </summary>
		OTHER,
        ADDRESS_REAMER,
        ENCRYPTION_DEVICE,
        DECRYPTION_DEVICE,
		SOUND_AMPLIFIER
	}

	public enum OpsDevices
	{
		/// <summary>
		/// Every member has an explicit number, so reordering or adding members leaves existing
		/// values unchanged; no member uses 5011 through 5014.
		/// </summary>
		SlotSocket = 5001,
        FirePointSensor = 5002,
        ControlPanel = 5003,
        Notifier = 5004,
        AlarmButton = 5005,
        AddressReamer = 5006,
        ControlDevice = 5007,
        BusEndDevice = 5008,
        LinearSensorReceiver = 5009,
        LinearSensorSender = 5010,
        LinearFpsComplex = 50011,
		GuardAnnunciator = 5015,
        OptoelectronicActiveTwoBlockSender = 5016,
        OptoelectronicActiveTwoBlockReceiver = 5017,
        RadioTwoBlockSender = 5018,
        RadioTwoBlockReceiver = 5019,
        OptoelectronicActiveTwoBlockComplex = 5020,
        OpsRadioTwoBlockComplex = 5021,
		Controller = 5022,
		ExecutiveDevice = 5023,
        UnSolderBox = 5024,
		KzProtectDevice = 5025,
        SystemControlAccessDevice = 5026,
		CommutationDevice = 5027,
		Contact = 5028,
		TrainSplitter = 5029,
		SignFireSucurity = 5030,
		SecurityCamera = 5031,
		VideoDevice = 5032,
		ControlAndOperationDevice = 5033,
		SchemaElement = 5034,
		SchemaTrace = 5035,
		SchemaComplex = 5036,
		Box = 5037,
		BoxContactGroup = 5038,
		TrainServeContainer = 5039,
		BoxTrainServeItem = 5040,
		BoxLink = 5041,
		BoxContact = 5042,
        ReservePowerSupply = 5043,
        ShortCircuitProtectionDevice = 5044,
	}

	[Reflection.Enum(
        OpsFirePointSensorTypeEnum.Thermal, "Тепловой",
        OpsFirePointSensorTypeEnum.Smoke, "Дымовой",
        OpsFirePointSensorTypeEnum.Flame, "Пламени",
        OpsFirePointSensorTypeEnum.AlarmButton, "Ручной",
        OpsFirePointSensorTypeEnum.Gas, "Газовый",
        OpsFirePointSensorTypeEnum.Other, "Другой")]
    public enum OpsFirePointSensorTypeEnum
    {
        /// <summary>
        /// Values start at 1, so the default 0 names no sensor type.
        /// </summary>
        Thermal = 1,
        Smoke = 2,
        Flame = 3,
        AlarmButton = 4,
        Gas = 5,
        Other = 6,
    }

    [Reflection.Enum(
        OpsFireLinearSensorTypeEnum.Thermal, "Тепловой",
        OpsFireLinearSensorTypeEnum.Smoke, "Дымовой",
        OpsFireLinearSensorTypeEnum.Other, "Другой")]
    public enum OpsFireLinearSensorTypeEnum
    {
        /// <summary>
        /// Thermal 1 and Smoke 2 match OpsFirePointSensorTypeEnum, but Other is 3 here and 6 there;
        /// a numeric cast of linear Other (3) to the point enum gives Flame.
        /// </summary>
        Thermal = 1,
        Smoke = 2,
        Other = 3
    }

    /// <summary>
    /// There is no Enum attribute; SIMPLE is 0 and RAISED is 1.
    /// </summary>
    public enum OpsFPInstallTypeEnum
    {
        SIMPLE,
        RAISED,
    };

    public enum OpsFpsInstPlace
    {
        ROOM,
        CEIL,
        FLOOR,
    }

    public interface IControlDevice
    {
        string ControlDeviceNumber { get; }
        bool IsStartNewTrain { get; }
        List<OpsSlotSocket> GetMasterSlotSockets();
    }

    public interface IMultiLetterCodeProvider
    {
        string MultiLetterCode { get; set; }
        bool IsOwnMultiLetterCode { get; set; }
    }

    public interface IMultipleAddressDevice
    {
        /// <summary>
        /// The name and type match IAddressDevice.UsedAddressCount, so one public property on a
        /// class implements both interfaces.
        /// </summary>
        int UsedAddressCount { get; }
    }

    public interface IOpsDeviceCreator
    {
        List<AcadObject> CreateOpsDeviceSlotsEx(AcadObject opsDevice, List<DbOpsTrainKitItem> slotSockets);
    }

	[Reflection.Enum(
		OpsAddressAnalougMarkType.T01_99, "01-99",
        OpsAddressAnalougMarkType.T100_199, "100-199")]
	public enum OpsAddressAnalougMarkType
	{
		T01_99,
		T100_199,
	}

	[Galmeria.Reflection.Enum(
		OpsAddressTypeEnum.NOT_DEFINED,   "Не задан",
		OpsAddressTypeEnum.NOT_ADDRESS,   "Неадресный",
		OpsAddressTypeEnum.ADDRESS,       "Адресный",
		OpsAddressTypeEnum.LINE,          "Информационная линия")]
	public enum OpsAddressTypeEnum
	{
		NOT_ADDRESS,
		ADDRESS,
		LINE,
		/// <summary>
		/// NOT_DEFINED is set to 4, leaving 3 unused; an uninitialized value is 0, which is
		/// NOT_ADDRESS, not NOT_DEFINED.
		/// </summary>
		NOT_DEFINED = 4
	}

    [Reflection.Enum(
        OpsAddressAnnunciatorTypeEnum.NOT_ADDRESS, "Неадресный",
        OpsAddressAnnunciatorTypeEnum.ADDRESS, "Адресный",
        OpsAddressAnnunciatorTypeEnum.ADDRESS_ANALOGOUS, "Адресно-аналоговый")]
    public enum OpsAddressAnnunciatorTypeEnum  
    {
        /// <summary>
        /// Values run 0 to 3 in order; EMPTY (3) has no text in the attribute, unlike the three
        /// members before it.
        /// </summary>
        NOT_ADDRESS,
        ADDRESS,
        ADDRESS_ANALOGOUS,
        // The kind a line loop refuses (OpsSlotSocket); no catalogue entry offers it.
        EMPTY,
    }

    [Reflection.Enum(
        OpsNotifierMountType.WALL, "Настенный",
        OpsNotifierMountType.CEILING, "Потолочный")]
    public enum OpsNotifierMountType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 names no mount type.
        /// </summary>
        WALL = 1,
        CEILING = 2
    }

	[Reflection.Enum(
        OpsNotifierTypeEnum.Light, "Световой",
        OpsNotifierTypeEnum.Sound, "Звуковой",
        OpsNotifierTypeEnum.Voice, "Речевой",
        OpsNotifierTypeEnum.Combined, "Комбинированный",
        OpsNotifierTypeEnum.Pointer, "Указатель",
        OpsNotifierTypeEnum.Other, "Другой")]
    public enum OpsNotifierTypeEnum
    {
        /// <summary>
        /// Light 1, Sound 2 and Voice 4 are single bits, and Other 3, Combined 5 and Pointer 6
        /// equal the pairwise ORs Light|Sound, Light|Voice and Sound|Voice. There is no Flags
        /// attribute, so ToString of 3 gives Other, and a test such as (value &amp; Sound) != 0 is
        /// also true for Other and Pointer.
        /// </summary>
        Light       = 0x01,
        Sound       = 0x02,
        Voice       = 0x04,
        Other       = 0x03,
        Combined    = 0x05,
        Pointer     = 0x06,
    }

	[Reflection.Enum(
        OpsNotifierSystemTypeEnum.FIRE,		"Пожарный",
        OpsNotifierSystemTypeEnum.SECURITY,	"Охранный")]
	public enum OpsNotifierSystemTypeEnum
	{
		FIRE,
		SECURITY,
	}

	[Reflection.Enum(
        OpsScaTypeEnum.ENTRANCE_CHECKER,	"Считыватель на вход",
        OpsScaTypeEnum.EXIT_CHECKER,		"Считыватель на выход",
        OpsScaTypeEnum.BUTTON_ON_EXIT,	"Кнопка на выход",
        OpsScaTypeEnum.OTHER,				"Пользовательский тип")]
	public enum OpsScaTypeEnum
	{
        /// <summary>
        /// There are seven members, but the attribute gives text to only four; RESERVE_POWER_SUPPLY
        /// (0), LOCK (4) and SENSOR_CONDITION_OF_DOOR (5) have none, and OTHER is 6.
        /// </summary>
        RESERVE_POWER_SUPPLY,
        ENTRANCE_CHECKER,
		EXIT_CHECKER,
        BUTTON_ON_EXIT,
        LOCK,
        SENSOR_CONDITION_OF_DOOR,
        OTHER,
	}


	[Reflection.Enum(
		OpsSystemType.FIRE,			"Пожарный",
		OpsSystemType.SECURITY,		"Охранный",
		OpsSystemType.TECHNIC,		"Технологический",
		OpsSystemType.SCA,			"СКУД",
		OpsSystemType.NOTIFY,			"Оповещение",
		OpsSystemType.ANY,			"Пользовательский")]
	public enum OpsSystemType
	{
		/// <summary>
		/// Values are explicit, 0 to 7; FIRE_SECURITY and NO have no text in the attribute.
		/// </summary>
		FIRE			= 0,
		SECURITY		= 1,
		FIRE_SECURITY	= 2,
		TECHNIC			= 3,
		ANY				= 4,
		SCA				= 5,
		NOTIFY			= 6,
		NO				= 7,
	}

	[Reflection.Enum(
		OpsTrainTopologyTypeEnum.CONSECUTIVE, "Шина",
		OpsTrainTopologyTypeEnum.RING,		"Кольцо")]
	public enum OpsTrainTopologyTypeEnum
	{
		/// <summary>
		/// CONSECUTIVE is 0, so it is the default topology.
		/// </summary>
		CONSECUTIVE,
		RING,
	}
}
