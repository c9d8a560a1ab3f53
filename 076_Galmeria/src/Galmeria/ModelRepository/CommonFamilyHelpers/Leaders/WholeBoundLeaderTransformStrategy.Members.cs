/*
 * Handles leaders fully bound to an instance. Reading maps both stored points through the
 * instance, then the camera; conversion applies the two inverses in reverse order, so a pair read
 * here returns to stored coordinates.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

internal sealed partial class WholeBoundLeaderTransformStrategy
{
   /// <summary>
   /// Both positions are stored in the bound instance's coordinates and seen through the camera; no
   /// point is free, so the world transformation moves none.
   /// </summary>
   public LeaderPositionParameters GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      Guard.ThrowIf.Argument.IsNull(leader);
      // Row-vector order: instance first, then camera; the world transformation is unused.
      var leaderPosition = leader.Position.ToPosition3D(leader.PositionHeight) * boundInstanceTransformation * cameraTransformation;
      var extensionLinePosition = leader.ExtensionLinePosition.ToPosition3D(leader.PositionHeight) * boundInstanceTransformation * cameraTransformation;
      return new LeaderPositionParameters(new Position2D(leaderPosition.X, leaderPosition.Y), new Position2D(extensionLinePosition.X, extensionLinePosition.Y), leaderPosition.Z);
   }

   public LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      // Each inverse is computed once and reused for both points.
      var toInstance = boundInstanceTransformation.Inverse();
      var fromCamera = cameraTransformation.Inverse();
      // The camera inverse comes first, then the instance inverse, undoing the forward order
      // exactly.
      var leaderPosition = globalPositionParameters.LeaderPosition3D * fromCamera * toInstance;
      var extensionLinePosition = globalPositionParameters.ExtensionLinePosition3D * fromCamera * toInstance;
      // Unlike the bound-extension strategy, the stored height is the converted leader point's Z,
      // not the given height.
      return new LeaderFamilyPositionProperties(new Position2D(leaderPosition.X, leaderPosition.Y), new Position2D(extensionLinePosition.X, extensionLinePosition.Y), leaderPosition.Z);
   }
}
