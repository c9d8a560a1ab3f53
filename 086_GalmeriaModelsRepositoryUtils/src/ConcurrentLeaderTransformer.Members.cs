/*
 * Converts a leader's positions between global coordinates and its stored position properties,
 * using the strategy selected by the leader's position binding kind. Every write goes one way: the
 * global positions, the bound instance's transformation and the camera transformation go through
 * the strategy's conversion, and WritePositions stores the resulting leader position, extension
 * line position and height on the editable facade. Changes of binding kind or of the bound
 * instance keep the leader's global place. They read or take the global positions first, then
 * update the binding properties, then convert for the new binding.
 */
using Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.Utils;

/// <summary>
/// The positions' conversions through the strategies of the leader's binding kind, and the writes
/// of the converted positions into the leader family.
/// </summary>
internal sealed partial class ConcurrentLeaderTransformer
{
	/// <summary>
	/// The world transformation goes straight to the strategy, so the strategy decides which points
	/// it moves. The whole-leader variant below instead applies the world transformation to every
	/// point.
	/// </summary>
	public LeaderPositionParameters GetGlobalPositionsTransformingOnlyUnbound(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		Guard.ThrowIf.Argument.IsNull(leader);
		return _leaderTransformStrategies[leader.PositionBindingKind].GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
	}

	/// <summary>
	/// The leader's global positions as they are now, then the world transformation applied to every point.
	/// </summary>
	public LeaderPositionParameters GetGlobalPositionsTransformingWholeLeader(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		Guard.ThrowIf.Argument.IsNull(leader);
		var identity = TransformationMatrixStruct.Identity;
		// With the identity as the world transformation, the strategy returns the positions
		// unmoved.
		var positions = _leaderTransformStrategies[leader.PositionBindingKind].GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in identity, in cameraTransformation);
		// The same world transformation is then applied to both points, whatever their binding.
		var leaderPosition = positions.LeaderPosition3D * worldTransformation;
		var extensionLinePosition = positions.ExtensionLinePosition3D * worldTransformation;
		// The transformed leader point's Z becomes the height, and the extension line's Z is
		// dropped. For example, a leader point (1, 2, 3) under a translation by (10, 0, 5) gives
		// the plan position (11, 2) and the height 8.
		return new LeaderPositionParameters(new Position2D(leaderPosition.X, leaderPosition.Y), new Position2D(extensionLinePosition.X, extensionLinePosition.Y), leaderPosition.Z);
	}

	public void BindLeaderPositionToProductInstance<TLeader>(IRepositoryReadAccess readAccess, PredefinedFamily<TLeader> leaderFamily, LeaderPositionBindingKind bindingKind, ProductInstanceId productInstanceIdToBind, in LeaderPositionParameters globalPositionParameters) where TLeader : class, ILeaderBase
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		// The id to bind must be a valid, initialized struct.
		Guard.ThrowIf.Argument.IsStructNotInitialized(productInstanceIdToBind.IsValid);
		leaderFamily.EditableFacade()
			.SetProperty(leader => leader.IdOfBoundProductInstance, productInstanceIdToBind)
			.SetProperty(leader => leader.PositionBindingKind, bindingKind);
		// The kind and the instance id are passed explicitly, so the conversion uses the values
		// just written rather than reading them back from the facade.
		SetGlobalPositions(readAccess, leaderFamily, bindingKind, productInstanceIdToBind, in globalPositionParameters);
	}

	/// <summary>
	/// The leader keeps its global place: its positions are converted for the new kind.
	/// </summary>
	public void SetPositionBindingKind<TLeader>(IRepositoryReadAccess readAccess, PredefinedFamily<TLeader> leaderFamily, LeaderPositionBindingKind newBindingKind) where TLeader : class, ILeaderBase
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		var leader = leaderFamily.Facade();
		var globalPositions = GetGlobalPositions(readAccess, leader);
		leaderFamily.EditableFacade().SetProperty(l => l.PositionBindingKind, newBindingKind);
		// The bound instance stays the same; only the kind changes.
		SetGlobalPositions(readAccess, leaderFamily, newBindingKind, leader.IdOfBoundProductInstance, in globalPositions);
	}

	public void SetGlobalPositions<TLeader>(IRepositoryReadAccess readAccess, PredefinedFamily<TLeader> leaderFamily, in LeaderPositionParameters globalPositionParameters) where TLeader : class, ILeaderBase
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		var leader = leaderFamily.Facade();
		// Converts with the binding kind and bound instance the leader holds now.
		SetGlobalPositions(readAccess, leaderFamily, leader.PositionBindingKind, leader.IdOfBoundProductInstance, in globalPositionParameters);
	}

	/// <summary>
	/// Moves by the model transformation the positions that follow no instance; bound positions stay
	/// where the instance holds them.
	/// </summary>
	public void TransformUnboundPositions<TLeader>(PredefinedFamily<TLeader> leaderFamily, TransformationMatrix modelTransformation) where TLeader : class, ILeaderBase
	{
		Guard.ThrowIf.Argument.IsNull(modelTransformation);
		var leader = leaderFamily.Facade();
		var strategy = _leaderTransformStrategies[leader.PositionBindingKind];
		var identity = TransformationMatrixStruct.Identity;
		var worldTransformation = (TransformationMatrixStruct)modelTransformation;
		// With the identity for the instance and the camera the bound positions come back as they
		// are stored, and only the unbound ones move.
		var positions = strategy.GetGlobalLeaderPositions(leader, in identity, in worldTransformation, in identity);
		// The conversion back uses the same identity instance and camera transformations as the
		// read, so bound positions are stored unchanged.
		WritePositions(leaderFamily, strategy.ConvertGlobalLeaderPositionsToPositionsProperties(in positions, in identity, in identity));
	}

	public void TransformWholeLeader<TLeader>(IRepositoryReadAccess readAccess, PredefinedFamily<TLeader> leaderFamily, TransformationMatrix modelTransformation) where TLeader : class, ILeaderBase
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		Guard.ThrowIf.Argument.IsNull(modelTransformation);
		var leader = leaderFamily.Facade();
		var boundInstanceTransformation = GetInstanceTransformation(readAccess, leader.IdOfBoundProductInstance);
		var cameraTransformation = GetCameraTransformation(leaderFamily);
		// The read uses the real instance and camera transformations, so the whole leader moves in
		// world space. The write then converts back through the leader's current kind.
		var positions = GetGlobalPositionsTransformingWholeLeader(leader, in boundInstanceTransformation, (TransformationMatrixStruct)modelTransformation, in cameraTransformation);
		SetGlobalPositions(readAccess, leaderFamily, in positions);
	}

	/// <summary>
	/// The transformer is a function with the shape of the two static transformers below. It
	/// receives the current global positions and returns the new ones, which are written back
	/// through the leader's current binding.
	/// </summary>
	private void TransformLeaderPosition<TLeader>(IRepositoryReadAccess readAccess, PredefinedFamily<TLeader> leaderFamily, in SpaceVector modelShift, LeaderPositionParametersTransformer transformer) where TLeader : class, ILeaderBase
	{
		var globalPositions = GetGlobalPositions(readAccess, leaderFamily.Facade());
		// Without an owner view the projection flag is false. The short-circuit calls
		// GetShowProjection only when a view was found.
		bool showProjection = TryGetOwnerView(leaderFamily, out var ownerView) && GetShowProjection(ownerView);
		var newPositions = transformer(in globalPositions, in modelShift, showProjection);
		SetGlobalPositions(readAccess, leaderFamily, in newPositions);
	}

	/// <summary>
	/// Moves the leader position by the shift in plan; the height follows the shift's Z unless the
	/// view shows the projection, where Z is the viewing depth.
	/// </summary>
	private static LeaderPositionParameters LeaderPositionTransformer(in LeaderPositionParameters oldParameters, in SpaceVector shift, bool showProjection)
	{
		var (xyShift, zShift) = SplitShift(in shift);
		// For example, a height of 3 and a shift with Z 2 give 5 without the projection. With the
		// projection shown, the height stays 3.
		var height = showProjection ? oldParameters.LeaderPositionHeight : oldParameters.LeaderPositionHeight + zShift;
		return oldParameters with { LeaderPosition = oldParameters.LeaderPosition + xyShift, LeaderPositionHeight = height };
	}

	private static LeaderPositionParameters ExtensionLinePositionTransformer(in LeaderPositionParameters oldParameters, in SpaceVector shift, bool showProjection)
	{
		var (xyShift, _) = SplitShift(in shift);
		// Only the extension line moves, by the shift's plan part. The leader position, the height
		// and the shift's Z are left untouched.
		return oldParameters with { ExtensionLinePosition = oldParameters.ExtensionLinePosition + xyShift };
	}

	private void SetGlobalPositions<TLeader>(IRepositoryReadAccess readAccess, PredefinedFamily<TLeader> leaderFamily, LeaderPositionBindingKind bindingKind, ProductInstanceId boundProductInstanceId, in LeaderPositionParameters globalPositionParameters) where TLeader : class, ILeaderBase
	{
		var boundInstanceTransformation = GetInstanceTransformation(readAccess, boundProductInstanceId);
		var cameraTransformation = GetCameraTransformation(leaderFamily);
		// The strategy is chosen by the kind passed in, not by the kind stored on the facade, so
		// callers can convert for a kind they have just set.
		var properties = _leaderTransformStrategies[bindingKind].ConvertGlobalLeaderPositionsToPositionsProperties(in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
		WritePositions(leaderFamily, properties);
	}

	private static void WritePositions<TLeader>(PredefinedFamily<TLeader> leaderFamily, LeaderFamilyPositionProperties properties) where TLeader : class, ILeaderBase
	{
		// All three position properties are set together on one editable facade, so the stored
		// position, extension line and height come from a single conversion.
		leaderFamily.EditableFacade()
			.SetProperty(leader => leader.Position, properties.LeaderPosition)
			.SetProperty(leader => leader.ExtensionLinePosition, properties.ExtensionLinePosition)
			.SetProperty(leader => leader.PositionHeight, properties.LeaderPositionHeight);
	}
}
