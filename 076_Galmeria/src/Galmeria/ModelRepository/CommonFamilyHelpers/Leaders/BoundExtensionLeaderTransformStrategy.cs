/*
 * Leader transform strategy registered under the ExtensionLineOnly binding kind, with one instance
 * per request inside a project lifetime scope. Its explicit interface members forward to the
 * class's own GetGlobalLeaderPositions and ConvertGlobalLeaderPositionsToPositionsProperties
 * methods. ConcurrentLeaderTransformationHelper picks it out by the kind it reports.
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
internal sealed partial class BoundExtensionLeaderTransformStrategy : ILeaderTransformStrategy
{
   /// <summary>
   /// Forwards without change, so the strategy's own method does all the work.
   /// </summary>
   LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
   }

   LeaderFamilyPositionProperties ILeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties(in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return ConvertGlobalLeaderPositionsToPositionsProperties(in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
   }

   /// <summary>
   /// This value is this strategy's key in ConcurrentLeaderTransformationHelper, so any other
   /// strategy reporting ExtensionLineOnly would claim the same key.
   /// </summary>
   public LeaderPositionBindingKind LeaderPositionBindingKind => LeaderPositionBindingKind.ExtensionLineOnly;
}
