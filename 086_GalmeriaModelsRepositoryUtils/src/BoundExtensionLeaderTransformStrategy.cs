/*
 * Serves as the leader transform strategy for the BoundExtension binding kind. Each of its three
 * explicit ILeaderTransformStrategy members passes its arguments unchanged to the class's own
 * member of the same name, so callers reach that logic only through the interface.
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
internal sealed partial class BoundExtensionLeaderTransformStrategy : ILeaderTransformStrategy
{
	/// <summary>
	/// ConcurrentLeaderTransformer keys its strategy lookup on this value, so this value decides
	/// which binding kind this strategy handles.
	/// </summary>
	public LeaderPositionBindingKind LeaderPositionBindingKind => LeaderPositionBindingKind.BoundExtension;

	/// <summary>
	/// The matrices are in parameters, so each struct passes by readonly reference through this
	/// forwarding step instead of being copied.
	/// </summary>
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
}
