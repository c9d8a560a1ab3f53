/*
 * Maps Revit BuiltInParameter members to RevitElementId values for IBuiltInParameters. Every
 * getter-only property is set by its initializer through ToId, which casts the member to int and
 * wraps it, so the ids are fixed from construction on. The entries cover room and room lighting
 * values, then electrical circuit, load, current and panel values, then general element, family
 * and material parameters. The class keeps no other state.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class BuiltInParameters : IBuiltInParameters
    {
        public RevitElementId RoomNumber { get; } = ToId(BuiltInParameter.ROOM_NUMBER);
        public RevitElementId RoomName { get; } = ToId(BuiltInParameter.ROOM_NAME);
        /// <summary>
        /// Reflectivity has one parameter per surface, with its own id: ceiling here, then floor
        /// and walls.
        /// </summary>
        public RevitElementId RbsElecRoomReflectivityCeiling { get; } =
            ToId(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_CEILING);

        public RevitElementId RbsElecRoomReflectivityFloor { get; } =
            ToId(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_FLOOR);

        public RevitElementId RbsElecRoomReflectivityWalls { get; } =
            ToId(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_WALLS);

        public RevitElementId RoomArea { get; } = ToId(BuiltInParameter.ROOM_AREA);
        /// <summary>
        /// Cavity ratio, average illumination and coefficient of utilization are room lighting
        /// values, each read as its own parameter.
        /// </summary>
        public RevitElementId RbsElecRoomCavityRatio { get; } = ToId(BuiltInParameter.RBS_ELEC_ROOM_CAVITY_RATIO);

        public RevitElementId RbsElecRoomAverageIllumination { get; } =
            ToId(BuiltInParameter.RBS_ELEC_ROOM_AVERAGE_ILLUM);

        public RevitElementId RbsRoomCoefficientUtilization { get; } =
            ToId(BuiltInParameter.RBS_ROOM_COEFFICIENT_UTILIZATION);

        public RevitElementId ElemFamilyAndTypeParam { get; } =
            ToId(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM);

        public RevitElementId DimReferenceCount { get; } = ToId(BuiltInParameter.DIM_REFERENCE_COUNT);
        public RevitElementId RbsElecVoltage { get; } = ToId(BuiltInParameter.RBS_ELEC_VOLTAGE);

        /// <summary>
        /// Circuit type, voltage drop, pole count, circuit length and wire type are separate
        /// parameters of an electrical circuit, each with its own id.
        /// </summary>
        public RevitElementId RbsElecCircuitType { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_TYPE);

        public RevitElementId RbsElecVoltageDropParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_VOLTAGE_DROP_PARAM);

        public RevitElementId RbsElecNumberOfPoles { get; } = ToId(BuiltInParameter.RBS_ELEC_NUMBER_OF_POLES);

        public RevitElementId RbsElecCircuitLengthParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_LENGTH_PARAM);

        public RevitElementId RbsElecCircuitWireTypeParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_WIRE_TYPE_PARAM);

        /// <summary>
        /// Apparent, balanced and true load are three separate load parameters. True load also has
        /// per-phase entries for A, B and C below, and each phase is its own id.
        /// </summary>
        public RevitElementId RbsElecApparentLoad { get; } = ToId(BuiltInParameter.RBS_ELEC_APPARENT_LOAD);
        public RevitElementId RbsElecBalancedLoad { get; } = ToId(BuiltInParameter.RBS_ELEC_BALANCED_LOAD);
        public RevitElementId RbsElecTrueLoad { get; } = ToId(BuiltInParameter.RBS_ELEC_TRUE_LOAD);
        public RevitElementId RbsElecTrueLoadPhaseA { get; } = ToId(BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_A);
        public RevitElementId RbsElecTrueLoadPhaseB { get; } = ToId(BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_B);
        public RevitElementId RbsElecTrueLoadPhaseC { get; } = ToId(BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_C);

        /// <summary>
        /// True current has a single total entry here, while apparent current further down has a
        /// total plus one entry per phase.
        /// </summary>
        public RevitElementId RbsElecTrueCurrentParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_TRUE_CURRENT_PARAM);

        /// <summary>
        /// RbsElecPanelName and RbsElecCircuitPanelParam below wrap different enum members, so they
        /// are distinct ids.
        /// </summary>
        public RevitElementId RbsElecPanelName { get; } = ToId(BuiltInParameter.RBS_ELEC_PANEL_NAME);
        public RevitElementId RbsElecCircuitName { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_NAME);

        public RevitElementId RbsElecCircuitPanelParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_PANEL_PARAM);

        public RevitElementId RbsElecCircuitNumber { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_NUMBER);
        public RevitElementId RbsWireCircuitLoadName { get; } = ToId(BuiltInParameter.RBS_WIRE_CIRCUIT_LOAD_NAME);
        /// <summary>
        /// AllModelMark is the Mark parameter of model elements.
        /// </summary>
        public RevitElementId AllModelMark { get; } = ToId(BuiltInParameter.ALL_MODEL_MARK);
        public RevitElementId FamilyContentPartType { get; } = ToId(BuiltInParameter.FAMILY_CONTENT_PART_TYPE);
        public RevitElementId FamilyLineLengthParam { get; } = ToId(BuiltInParameter.FAMILY_LINE_LENGTH_PARAM);

        public RevitElementId InstanceFreeHostOffsetParam { get; } =
            ToId(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM);

        /// <summary>
        /// IdParam wraps ID_PARAM; it is a parameter id, not the ElementId of any element.
        /// </summary>
        public RevitElementId IdParam { get; } = ToId(BuiltInParameter.ID_PARAM);
        public RevitElementId FbxAssetType { get; } = ToId(BuiltInParameter.FBX_ASSET_TYPE);
        public RevitElementId OmniClassCode { get; } = ToId(BuiltInParameter.OMNICLASS_CODE);

        public RevitElementId LightPhotometricFileCache { get; } =
            ToId(BuiltInParameter.LIGHT_PHOTOMETRIC_FILE_CACHE);

        public RevitElementId RbsElecPowerFactor { get; } = ToId(BuiltInParameter.RBS_ELEC_POWER_FACTOR);

        public RevitElementId RbsElecApparentCurrentParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PARAM);

        public RevitElementId RbsElecApparentCurrentPhaseAParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_A_PARAM);

        public RevitElementId RbsElecApparentCurrentPhaseBParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_B_PARAM);

        public RevitElementId RbsElecApparentCurrentPhaseCParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_C_PARAM);

        public RevitElementId RbsElecCircuitRatingParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_RATING_PARAM);

        public RevitElementId RbsElecCircuitWireSizeParam { get; } =
            ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_WIRE_SIZE_PARAM);

        public RevitElementId RbsElecEnclosure { get; } = ToId(BuiltInParameter.RBS_ELEC_ENCLOSURE);
        /// <summary>
        /// MaterialId and InstanceComments drop the _PARAM suffix of the enum members they wrap,
        /// MATERIAL_ID_PARAM and INSTANCE_COMMENTS_PARAM.
        /// </summary>
        public RevitElementId MaterialId { get; } = ToId(BuiltInParameter.MATERIAL_ID_PARAM);
        public RevitElementId InstanceComments { get; } = ToId(BuiltInParameter.INSTANCE_COMMENTS_PARAM);

        /// <summary>
        /// ToId is static because property initializers run before the constructor body and may not
        /// call instance members. The cast gives the integer Revit uses as the ElementId of a
        /// built-in parameter, so the result matches Parameter.Id.IntegerValue for that parameter.
        /// </summary>
        private static RevitElementId ToId(BuiltInParameter parameter)
        {
            return new RevitElementId((int) parameter);
        }
    }
}
