/*
 * Maps a leader whose extension line point follows a bound instance between stored and global
 * positions. GetGlobalLeaderPositions builds the global pair, and
 * ConvertGlobalLeaderPositionsToPositionsProperties maps that pair back for storage, undoing the
 * instance and camera mapping on the extension point only.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

internal sealed partial class BoundExtensionLeaderTransformStrategy
{
   /// <summary>
   /// The extension line position is stored in the bound instance's coordinates and seen through the
   /// camera; the leader position is global and only the world transformation moves it.
   /// </summary>
   public LeaderPositionParameters GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      Guard.ThrowIf.Argument.IsNull(leader);
      var leaderPosition = leader.Position.ToPosition3D(leader.PositionHeight) * worldTransformation;
      // Row-vector order: the instance transformation applies first, then the camera.
      var extensionLinePosition = leader.ExtensionLinePosition.ToPosition3D(leader.PositionHeight) * boundInstanceTransformation * cameraTransformation;
      // The pair's height comes from the transformed leader point; the extension point's Z is
      // dropped.
      return new LeaderPositionParameters(new Position2D(leaderPosition.X, leaderPosition.Y), new Position2D(extensionLinePosition.X, extensionLinePosition.Y), leaderPosition.Z);
   }

   public LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      // The inverses run in reverse order, camera first, because matrix products do not commute.
      var extensionLinePosition = globalPositionParameters.ExtensionLinePosition3D * cameraTransformation.Inverse() * boundInstanceTransformation.Inverse();
      // The leader position and its height go back as given.
      return new LeaderFamilyPositionProperties(globalPositionParameters.LeaderPosition, new Position2D(extensionLinePosition.X, extensionLinePosition.Y), globalPositionParameters.LeaderPositionHeight);
   }
}
