/*
 * Serves as the leader transform strategy for the BoundWholeFigure binding kind. Getting and
 * setting global positions go to the class's own same-named members. Transforming unbound
 * positions does nothing here: the explicit interface member calls the empty public method at the
 * end of this class.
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
internal sealed partial class WholeBoundLeaderTransformStrategy : ILeaderTransformStrategy
{
	/// <summary>
	/// ConcurrentLeaderTransformer keys its strategy lookup on this value, so this strategy handles
	/// BoundWholeFigure leaders.
	/// </summary>
	public LeaderPositionBindingKind LeaderPositionBindingKind => LeaderPositionBindingKind.BoundWholeFigure;

	LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		return GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
	}

	void ILeaderTransformStrategy.SetGlobalLeaderPositions<T>(PredefinedFamily<T> leaderFamily, in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		SetGlobalLeaderPositions(leaderFamily, in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
	}

	void ILeaderTransformStrategy.TransformUnboundPositions<T>(PredefinedFamily<T> leaderFamily, in TransformationMatrixStruct targetTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		TransformUnboundPositions(leaderFamily, in targetTransformation, in cameraTransformation);
	}

	/// <summary>
	/// Empty body, so the leader family is left as it is whatever target and camera matrices
	/// arrive. Because it is public, the same no-op can also be called directly on the class, not
	/// only through ILeaderTransformStrategy.
	/// </summary>
	public void TransformUnboundPositions<T>(PredefinedFamily<T> leaderFamily, in TransformationMatrixStruct targetTransformation, in TransformationMatrixStruct cameraTransformation) where T : class, ILeaderBase
	{
	}
}
