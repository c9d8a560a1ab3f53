/*
 * Leader transform strategy for the WholeLeader binding kind, created per request inside a project
 * lifetime scope. Its explicit interface members pass the leader and the bound-instance, world and
 * camera matrices unchanged to the class's own GetGlobalLeaderPositions and
 * ConvertGlobalLeaderPositionsToPositionsProperties. ConcurrentLeaderTransformationHelper selects
 * it by kind.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Geometry;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed partial class WholeBoundLeaderTransformStrategy : ILeaderTransformStrategy
{
   LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
   }

   LeaderFamilyPositionProperties ILeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties(in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return ConvertGlobalLeaderPositionsToPositionsProperties(in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
   }

   /// <summary>
   /// WholeLeader is the key under which ConcurrentLeaderTransformationHelper stores and looks up
   /// this strategy.
   /// </summary>
   public LeaderPositionBindingKind LeaderPositionBindingKind => LeaderPositionBindingKind.WholeLeader;
}
