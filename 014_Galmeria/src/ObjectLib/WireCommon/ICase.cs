/*
 * Defines CommonCategories, whose constant texts can be used as attribute arguments, and the
 * Images enum, whose members are numbered from 0 in declaration order.
 */
using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.Data;

namespace Galmeria.ObjectLib.WireCommon
{
    /// <summary>
    /// Property-grid categories, the text of Properties/CommonCategories.resx as constants for the attributes.
    /// </summary>
    public static class CommonCategories
    {
        public const string Characteristic = "Дополнительные характеристики";
        public const string Calc_param = "Параметры, детализирующие расчет кабеля";
        // The OPS devices' categories (013).
        public const string Main = "Основные";
        /// <summary>
        /// Has the same text as Main, so either constant yields the same category name.
        /// </summary>
        public const string MainGroup = Main;
        public const string Common = "Общие";
        public const string None = "Прочее";
        public const string Reference = "Справочные данные";
        public const string Technical = "Технические данные";
    }
    /// <summary>
    /// Values run from 0: db is 0, CcCork is 12 and CabelOrganaizer is 97. Inserting a member
    /// shifts every later value by one.
    /// </summary>
    public enum Images
    {
        db,
        connector,
        Trace,
        RoomCircle,
        InCable,
        OutCable,
        List,
        TreeView,
        Building,
        Floor,
        Equipment,
        Canal,
        /// <summary>
        /// Every member ending in None directly follows its base member, so each pair differs by
        /// one; for example, CcCork is 12 and CcCorkNone is 13.
        /// </summary>
        CcCork,
        CcCorkNone,  
        AngleInside,  
        AngleInsideNone,  
        AngleOutSide , 
        AngleOutSideNone, 
        AnglePlain , 
        AnglePlainNone ,
        Triple,
        TripleNone, 
        Cross, 
        CrossNone, 
        AngleVertical, 
        AngleVerticalNone,
        AngleVerticalRotated,
        GroupSegment,
        CasePoint,
        Case,
        WireSection,
        ControlConnection,
        GcPassage,
        GcPassageNone,
        GcJoint,
        GcJointNone,
        GcSegment,
        GcSegmentNone,
        GcKnot,
        GcKnotStand,
        GcKnotLevel,
        GcKnotPlain,
        GcSeriaConfigiration,
        Material,
        CanalMountSystem,
        GcSystemGutter, 
        ChooseButton,
        GcPassageVertical, 
        GcPassageVerticalNone,
        AddAcceesory, 
        AddUtility, 
        Acceesory, 
        DimensionRecord, 
        Erase, 
        NumberRooms, 
        GroomingMultiLayer, 
        GroomingSingleLayer, 
        GroomingSingleLayerSameDiameter, 
        GroupSegmentHand, 
        NewMaterial, 
        CcMountSystem, 
        TubeMountSystem, 
        Tube, 
        WallCable, 
        RoomRecord, 
        Add, 
        RoomRecordMaster,
        Eye,
        CopyPlainStructureKnot,
        CopyPlainStructureAll,
        FiderTrain,
        RoomManager,
        Update,
        EtmCase,
        PowerWire,
        ControlWire,
        InputFider,
        OutputFider,
        SectionFider,
        BoardSection,
        DefaultPcResult,
        DistributionNet,
        KiAndPm,
        Ki,
        Pm,
        LightingArea,
        SwitchSection,
        ArrowLeft,
        ArrowRight,
        ArrowLeft1,
        ArrowRight1,
        Rele,
        ShowObjectsOnPlan,
        RoomMgr,
        ShellDistr,
        Panel,
        AddOpsSlotSocket,
        CabelOrganaizer,
        // The OPS train kit's link pictures (013).
        CwDeviceInput,
        CwDeviceOut,
        /// <summary>
        /// CwDeviceInput is 98, so CwDeviceSwitch, the last member, is 100; the trailing comma is
        /// allowed.
        /// </summary>
        CwDeviceSwitch,
    }
}
