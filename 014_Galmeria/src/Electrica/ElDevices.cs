/*
 * Lists electrical device kinds as ElDevices codes and picture kinds as PicturesDevices codes, and
 * defines enums for phase count, short-circuit calculation mode, mounting type, phase, and wire
 * armor, heating mode, core shape, sheath fire behaviour and strand type. Most of these enums
 * carry a Reflection.Enum attribute that pairs members with display labels. The numeric values
 * matter when changing members, because only a few members have explicit values and the rest
 * follow by counting.
 */
using System;

using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Controls;
using Galmeria.CAE;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Перечень элементов ET
    /// </summary>
    public enum ElDevices
    {
        /// <summary>
        /// Codes start at 3001, and each member without an initializer takes the previous value
        /// plus one, so ElDbVerticalTrace is 3004 and Shell is 3009.
        /// </summary>
        Socket = 3001,
        Canal = 3002,
        VerticalTrace = 3003,
        ElDbVerticalTrace,
        Lighting,
        ShellBoard,
        Fuse,
        Automat,
        Shell,
        /// <summary>
        /// The explicit 3011 leaves 3010 without a member; Switch then continues at 3012, and
        /// CabelCanalList reaches 3041.
        /// </summary>
        SwitchSection = 3011,
        Switch,
        TraceUp,
        TraceVirtual,
        TraceDown,
        TraceUpDown,
        GutterCanal,
        CabelCanal,
        Tube,
        Trace,
        SwitchCon,
        Inlet,
        RoomData,
        Bus,
        BusDevice,
        Group,
        StandartBoard,
        SafeDevice,
        PanelBoard,
        DistPanel,
        RailBoard,
        BlockBoard,
        Block,
        InputBusBoard,
        PaneInputBoard,
        PanelLeadIn,
        Joint,
        TraceStruct,
        Wire,
        WireList,
        CabelCanalList,
        /// <summary>
        /// The explicit 3043 leaves 3042 without a member. From here values run on to
        /// OvervoltageSuppressor at 3106, so inserting a member anywhere in this run moves every
        /// later code up by one.
        /// </summary>
        GroupWireColl = 3043,
        GroupWire,
        GroupSegment,
        CSwitch,
        LoadingEq,
        Engine,
        Heater,
        ComplexBoard,
        Starter,
        KnifeSwitch,
        ResistReactor,
        InputAprBoard,
        FiderSlave,
        SectionSlave,
        Case,
        Box,
        SocketSection,
        SocketSlave,
        CircuitBreaker,
        ConsumerDataWrp,
        LumRoomData,
        InstallBox,
        Transformer,
        AutomatBox,
        SafeDeviceBox,
        StarterBox,
        KnifeBox,
        PushButtonStation,
        LocalControlStation,
        CentralControlStation,
        ControlPort,
        CompensatorRP,
        CasePoint,
        CaseBox,
        Uzo,
        FrequenceTransformer,
        FrequenceTransformerBox,
        ShieldingUnit,
        DdConsumer,
        ComplexConsumer,
        FiderUtilities,
        FiderUtilitySet,
        BoardUtility,
        BoardUtilitySet,
        LightUtility,
        LightUtilitySet,
        SocketUtility,
        SocketUtilitySet,
        ModuleBoard,
        ComplexLighting,
        AcadIsolineComplex,
        Transformator,
        LpmGridComplex,
        LtDotField,
        CaeFider,
        ConsumerSection,
        Board,
        CurrentTransformer,
        Amperemeter,
        Voltmeter,
        Counter,
        FiderGadgetUtilitySet,
        ControlDevice,
        /// <summary>
        /// Last code, 3106; a member appended after it would get 3107.
        /// </summary>
        OvervoltageSuppressor
    }

    public enum PicturesDevices
    {
        /// <summary>
        /// Picture codes start at 200000, well above the 3001 to 3106 range of ElDevices, and Room
        /// is 200001.
        /// </summary>
        Picture = 200000,
        Room,
    }

    /// <summary>
    /// Количество фаз
    /// </summary>
    [Reflection.Enum(
        PhaseCountEnum.ONE, "1",
        PhaseCountEnum.THREE, "3"
        )]
    public enum PhaseCountEnum
    {
        /// <summary>
        /// The underlying values are 1 and 2, not the phase counts: THREE is 2, so casting to int
        /// does not give the number of phases, while the attribute label carries "1" or "3".
        /// </summary>
        ONE = 1,
        THREE = 2
    }

    /// <summary>
    /// Режим расчета токов КЗ
    /// </summary>
    [Reflection.Enum(
        KzCalcModeEnum.PHASE_NULL_MODE, "Фаза ноль",
        KzCalcModeEnum.GOST_MODE, "ГОСТ 28249-93"
        )]
    public enum KzCalcModeEnum
    {
        /// <summary>
        /// PHASE_NULL_MODE is 0, so an unset field of this type reads as PHASE_NULL_MODE.
        /// </summary>
        PHASE_NULL_MODE,
        GOST_MODE
    }

    /// <summary>
    /// Тип монтажа оборудования - на стену или в стену
    /// </summary>
    [Reflection.Enum(
        InstWallEnum.INST_HIDE, "Скрытый",
        InstWallEnum.INST_OPEN, "Открытый"
        )]
    public enum InstWallEnum
    {
        /// <summary>
        /// INST_HIDE is 0 and is therefore the value of an unset field.
        /// </summary>
        INST_HIDE,
        INST_OPEN
    }

    #region Device envorinemnt

    [Reflection.Enum(
        ElPhaseEnum.ABC, "ABC",
        ElPhaseEnum.A, "A",
        ElPhaseEnum.B, "B",
        ElPhaseEnum.C, "C",
        ElPhaseEnum.P, "P"
        )]
    public enum ElPhaseEnum
    {
        /// <summary>
        /// ABC is 0 and A to C are 1 to 3, which differs from ElectricalPhaseEnum in the SCS
        /// namespace, where A is 0.
        /// </summary>
        ABC,
        A,
        B,
        C,
        P,
    }

    [Reflection.EnumAttribute(
        ElWireArmorEnum.NO_ARMOR, "Небронированный",
        ElWireArmorEnum.ARMOR, "Бронированный",
        ElWireArmorEnum.SCREENED, "Экранированный",
        ElWireArmorEnum.NOT_SET, "Не задана"
        )]
    public enum ElWireArmorEnum
    {
        NO_ARMOR,
        ARMOR,
        SCREENED,
        /// <summary>
        /// NOT_SET is 3, the last member, so a zero-initialized value reads as NO_ARMOR rather than
        /// NOT_SET.
        /// </summary>
        NOT_SET
    }

    
    /// <summary>
    /// Тип Нагревания проводника
    /// </summary>
    [Reflection.EnumAttribute(
        ElWireHeatModeEnum.NOT_CALC, "Не учитывать",
        ElWireHeatModeEnum.SIMPLE_CALC, "Приближенный расчет (Снагр.)"
        )]
    public enum ElWireHeatModeEnum
    {
        NOT_CALC,
        SIMPLE_CALC
    }

    /// <summary>
    /// Форма жилы
    /// </summary>
    [Reflection.EnumAttribute(
        ElWireShapeEnum.NOT_ROUND, "Не задана",
        ElWireShapeEnum.ROUND, "Круглая",
        ElWireShapeEnum.SECTOR, "Секторная",
        ElWireShapeEnum.OTHER, "Другая"
        )]
    public enum ElWireShapeEnum
    {
        /// <summary>
        /// ROUND is 0 and NOT_ROUND is 1, so a zero-initialized value is ROUND; PLAIN is 3 and
        /// OTHER is 4.
        /// </summary>
        ROUND,
        NOT_ROUND,
        SECTOR,
        PLAIN,
        OTHER
    }

    [Reflection.EnumAttribute(
        ElWireShellFireEnum.FIRE_SAFE_BUNCH, "Нераспр. горение (пучок)",
        ElWireShellFireEnum.FIRE_SAFE_SINGLE, "Нераспр. горение (один. прокладка)",
        ElWireShellFireEnum.FIRE_UNSAFE, "Горючая",
        ElWireShellFireEnum.FIRE_NOT_SET, "Не задан"
        )]
    public enum ElWireShellFireEnum
    {
        FIRE_SAFE_BUNCH,
        FIRE_SAFE_SINGLE,
        FIRE_UNSAFE,
        /// <summary>
        /// FIRE_NOT_SET is 3, so a zero-initialized value reads as FIRE_SAFE_BUNCH.
        /// </summary>
        FIRE_NOT_SET
    }

    [Reflection.EnumAttribute(
        ElWireThreadType.SINGLE_THREAD, "Однопроволочная",
        ElWireThreadType.MULTY_THREAD, "Многопроволочная"
        )]
    public enum ElWireThreadType
    {
        SINGLE_THREAD,
        MULTY_THREAD
    }
    #endregion
}
