/*
 * Handles leaders with no bound points. Both stored positions are global, so the instance and
 * camera transformations are ignored in both directions.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

internal sealed partial class UnboundLeaderTransformStrategy
{
   /// <summary>
   /// Nothing of the leader follows an instance: its stored positions are global and only the world
   /// transformation moves them.
   /// </summary>
   public LeaderPositionParameters GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      Guard.ThrowIf.Argument.IsNull(leader);
      var leaderPosition = leader.Position.ToPosition3D(leader.PositionHeight) * worldTransformation;
      // Both points take the leader's PositionHeight as Z before the world transformation.
      var extensionLinePosition = leader.ExtensionLinePosition.ToPosition3D(leader.PositionHeight) * worldTransformation;
      // The pair's height is the transformed leader point's Z.
      return new LeaderPositionParameters(new Position2D(leaderPosition.X, leaderPosition.Y), new Position2D(extensionLinePosition.X, extensionLinePosition.Y), leaderPosition.Z);
   }

   public LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      // Conversion copies the global positions and height straight into properties; the world
      // transformation applied when reading is not undone here.
      return new LeaderFamilyPositionProperties(globalPositionParameters.LeaderPosition, globalPositionParameters.ExtensionLinePosition, globalPositionParameters.LeaderPositionHeight);
   }
}
