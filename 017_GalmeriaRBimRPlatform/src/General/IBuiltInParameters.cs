/*
 * Exposes a fixed catalogue of parameter identifiers as read-only RevitElementId values. Callers
 * get ids here instead of naming constants themselves. IRevitApplication hands out one instance
 * through BuiltInParameters. Its ids fit every id-based lookup in this code, such as
 * IRevitElement.GetParameter(RevitElementId), IRevitScheduleDefinition.AddField(RevitElementId)
 * and GetSchedulableField.
 */
namespace Galmeria.RBim.RPlatform.General {
    /// <summary>
    /// Every member is a get-only id, so an implementation only has to map each property to one
    /// identifier.
    /// </summary>
    public interface IBuiltInParameters {
        /// <summary>
        /// Room number, room name and RoomArea are the basic room data ids.
        /// </summary>
        RevitElementId RoomNumber { get; }
        RevitElementId RoomName { get; }
        /// <summary>
        /// Reflectivity has three ids, one each for ceiling, floor and walls.
        /// </summary>
        RevitElementId RbsElecRoomReflectivityCeiling { get; }
        RevitElementId RbsElecRoomReflectivityFloor { get; }
        RevitElementId RbsElecRoomReflectivityWalls { get; }
        RevitElementId RoomArea { get; }
        RevitElementId RbsElecRoomCavityRatio { get; }
        RevitElementId RbsElecRoomAverageIllumination { get; }
        RevitElementId RbsRoomCoefficientUtilization { get; }
        RevitElementId ElemFamilyAndTypeParam { get; }
        RevitElementId DimReferenceCount { get; }
        RevitElementId RbsElecVoltage { get; }
        RevitElementId RbsElecCircuitType { get; }
        RevitElementId RbsElecVoltageDropParam { get; }
        RevitElementId RbsElecNumberOfPoles { get; }
        RevitElementId RbsElecCircuitLengthParam { get; }
        RevitElementId RbsElecCircuitWireTypeParam { get; }
        /// <summary>
        /// Load has apparent, balanced and true forms, and the true load is further split into
        /// phases A, B and C.
        /// </summary>
        RevitElementId RbsElecApparentLoad { get; }
        RevitElementId RbsElecBalancedLoad { get; }
        RevitElementId RbsElecTrueLoad { get; }
        RevitElementId RbsElecTrueLoadPhaseA { get; }
        RevitElementId RbsElecTrueLoadPhaseB { get; }
        RevitElementId RbsElecTrueLoadPhaseC { get; }
        RevitElementId RbsElecTrueCurrentParam { get; }
        /// <summary>
        /// Panel and circuit ids: the name, the panel and the number can each be read separately.
        /// </summary>
        RevitElementId RbsElecPanelName { get; }
        RevitElementId RbsElecCircuitName { get; }
        RevitElementId RbsElecCircuitPanelParam { get; }
        RevitElementId RbsElecCircuitNumber { get; }
        RevitElementId RbsWireCircuitLoadName { get; }
        RevitElementId AllModelMark { get; }
        RevitElementId FamilyContentPartType { get; }
        RevitElementId FamilyLineLengthParam { get; }
        RevitElementId InstanceFreeHostOffsetParam { get; }
        RevitElementId IdParam { get; }
        RevitElementId FbxAssetType { get; }
        RevitElementId RbsElecPowerFactor { get; }
        /// <summary>
        /// Apparent current has one total id plus one id per phase A, B and C.
        /// </summary>
        RevitElementId RbsElecApparentCurrentParam { get; }
        RevitElementId RbsElecApparentCurrentPhaseAParam { get; }
        RevitElementId RbsElecApparentCurrentPhaseBParam { get; }
        RevitElementId RbsElecApparentCurrentPhaseCParam { get; }
        RevitElementId OmniClassCode { get; }
        RevitElementId LightPhotometricFileCache { get; }
        RevitElementId RbsElecCircuitRatingParam { get; }
        RevitElementId RbsElecCircuitWireSizeParam { get; }
        RevitElementId RbsElecEnclosure { get; }
        RevitElementId MaterialId { get; }
        RevitElementId InstanceComments { get; }
    }
}
