/*
 * Classifies part roles for fittings, equipment, hardware and sensors. Values start at -1, so
 * callers that store or compare numbers depend on each member keeping its position.
 */
namespace Galmeria.RBim.RPlatform.General
{
    public enum RevitPartType
    {
        /// <summary>
        /// Undefined is -1, so default(RevitPartType) is Normal (0), not Undefined.
        /// </summary>
        Undefined = -1,
        Normal,
        DuctMounted,
        JunctionBox,
        AttachesTo,
        BreaksInto,
        Elbow,
        Tee,
        Transition,
        Cross,
        Cap,
        TapPerpendicular,
        TapAdjustable,
        Offset,
        Union,
        PanelBoard,
        Transformer,
        SwitchBoard,
        OtherPanel,
        EquipmentSwitch,
        Switch,
        ValveBreaksInto,
        SpudPerpendicular,
        SpudAdjustable,
        Damper,
        Wye,
        LateralTee,
        LateralCross,
        Pants,
        MultiPort,
        ValveNormal,
        JunctionBoxTee,
        JunctionBoxCross,
        PipeFlange,
        /// <summary>
        /// PipeFlange ends at 32, so 33 has no member, and later members count up from 34.
        /// </summary>
        JunctionBoxElbow = 34,
        /// <summary>
        /// Counting on from 34, this is 35, and PipeMechanicalCoupling is 60.
        /// </summary>
        ChannelCableTrayElbow,
        ChannelCableTrayVerticalElbow,
        ChannelCableTrayCross,
        ChannelCableTrayTee,
        ChannelCableTrayTransition,
        ChannelCableTrayUnion,
        ChannelCableTrayOffset,
        ChannelCableTrayMultiPort,
        LadderCableTrayElbow,
        LadderCableTrayVerticalElbow,
        LadderCableTrayCross,
        LadderCableTrayTee,
        LadderCableTrayTransition,
        LadderCableTrayUnion,
        LadderCableTrayOffset,
        LadderCableTrayMultiPort,
        InlineSensor,
        Sensor,
        EndCap,
        HandrailBracketHardware,
        PanelBracketHardware,
        TerminationHardware,
        Rails,
        Handrails,
        TopRails,
        PipeMechanicalCoupling
    }
}
