/*
 * Serves as the leader transform strategy for the Unbound binding kind. Each explicit
 * ILeaderTransformStrategy member passes its arguments unchanged to the class's own same-named
 * member, so the interface is the way callers reach it.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelRepository.CommonFamilyHelpers;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ModelsRepository.Utils;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed partial class UnboundLeaderTransformStrategy : ILeaderTransformStrategy
{
	/// <summary>
	/// Key under which ConcurrentLeaderTransformer stores this strategy in its lookup by binding
	/// kind.
	/// </summary>
	public LeaderPositionBindingKind LeaderPositionBindingKind => LeaderPositionBindingKind.Unbound;

	LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		return GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
	}

	/// <summary>
	/// Setting global positions takes the bound instance and camera matrices but no world matrix,
	/// unlike the get path above.
	/// </summary>
	void ILeaderTransformStrategy.SetGlobalLeaderPositions<T>(PredefinedFamily<T> leaderFamily, in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		SetGlobalLeaderPositions(leaderFamily, in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
	}

	void ILeaderTransformStrategy.TransformUnboundPositions<T>(PredefinedFamily<T> leaderFamily, in TransformationMatrixStruct targetTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		TransformUnboundPositions(leaderFamily, in targetTransformation, in cameraTransformation);
	}
}
