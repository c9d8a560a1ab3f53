/*
 * Picks a leader transform strategy by binding kind and hands the position work to it. At
 * construction it indexes the injected strategies by the LeaderPositionBindingKind each one
 * reports. It lives once per matching project lifetime scope, while the strategies themselves are
 * created per request. Its explicit interface members forward to the class's own methods of the
 * same names.
 */
using System.Collections.Generic;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentLeaderTransformationHelper : IConcurrentLeaderTransformationHelper, IConcurrentLeaderGlobalPositionProvider
{
   /// <summary>
   /// The strategy list is read only here; after the dictionary is built, the helper keeps no
   /// reference to the list.
   /// </summary>
   public ConcurrentLeaderTransformationHelper(IReadOnlyList<ILeaderTransformStrategy> leaderTransformStrategies)
   {
      Guard.ThrowIf.Argument.IsNull(leaderTransformStrategies);
      // Each strategy's LeaderPositionBindingKind becomes its key; for example, the unbound
      // strategy is stored under None and the whole-leader one under WholeLeader.
      _leaderTransformStrategies = leaderTransformStrategies.ToConstantDictionary(strategy => strategy.LeaderPositionBindingKind);
   }

   /// <summary>
   /// Read-only after construction, so lookups do not depend on later changes to the injected list.
   /// </summary>
   private readonly ConstantDictionary<LeaderPositionBindingKind, ILeaderTransformStrategy> _leaderTransformStrategies;

   /// <summary>
   /// The caller passes the binding kind itself, so the kind picks which strategy performs the
   /// conversion.
   /// </summary>
   LeaderFamilyPositionProperties IConcurrentLeaderTransformationHelper.ConvertGlobalLeaderPositionsToPositionsProperties(LeaderPositionBindingKind leaderPositionBindingKind, in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return ConvertGlobalLeaderPositionsToPositionsProperties(leaderPositionBindingKind, in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
   }

   /// <summary>
   /// Explicit forward for global positions where only the unbound part of the leader is
   /// transformed.
   /// </summary>
   LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositionsTransformingOnlyUnbound(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return GetGlobalPositionsTransformingOnlyUnbound(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
   }

   /// <summary>
   /// Explicit forward for global positions where the whole leader is transformed.
   /// </summary>
   LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositionsTransformingWholeLeader(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return GetGlobalPositionsTransformingWholeLeader(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
   }
}
