/*
 * Picks one per-kind strategy from the leader's PositionBindingKind and forwards to it. Either the
 * strategy applies the world transformation to its free points, or this helper applies the world
 * transformation afterwards to both points.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

internal sealed partial class ConcurrentLeaderTransformationHelper
{
   /// <summary>
   /// The leader's own binding kind picks the strategy, which moves by the world transformation only
   /// the points not bound to the instance.
   /// </summary>
   public LeaderPositionParameters GetGlobalPositionsTransformingOnlyUnbound(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      Guard.ThrowIf.Argument.IsNull(leader);
      return _leaderTransformStrategies[leader.PositionBindingKind].GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
   }

   /// <summary>
   /// The leader's positions as they are now, then the world transformation applied to every point.
   /// </summary>
   public LeaderPositionParameters GetGlobalPositionsTransformingWholeLeader(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      Guard.ThrowIf.Argument.IsNull(leader);
      var identity = TransformationMatrixStruct.Identity;
      // An identity world transformation keeps the free points as stored, so the world
      // transformation below reaches every point exactly once.
      var positions = _leaderTransformStrategies[leader.PositionBindingKind].GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in identity, in cameraTransformation);
      // For example, with a bound extension line the leader point gets the world transformation
      // once, and the extension point gets instance, then camera, then world. For an unbound
      // leader the result equals the only-unbound method's.
      var leaderPosition = positions.LeaderPosition3D * worldTransformation;
      var extensionLinePosition = positions.ExtensionLinePosition3D * worldTransformation;
      // Z comes from the transformed leader point.
      return new LeaderPositionParameters(new Position2D(leaderPosition.X, leaderPosition.Y), new Position2D(extensionLinePosition.X, extensionLinePosition.Y), leaderPosition.Z);
   }

   /// <summary>
   /// The kind is passed apart from any leader, so it must be the kind the positions were built
   /// with, or the wrong inverse is applied. No world transformation is taken or undone here.
   /// </summary>
   public LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(LeaderPositionBindingKind leaderPositionBindingKind, in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return _leaderTransformStrategies[leaderPositionBindingKind].ConvertGlobalLeaderPositionsToPositionsProperties(in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
   }
}
