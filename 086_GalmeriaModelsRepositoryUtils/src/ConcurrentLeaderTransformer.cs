/*
 * Computes and updates leader positions in global coordinates from three matrices: the bound
 * product instance's transformation, an identity world matrix, and the projection matrix of the
 * owner view's isometric parameters. Each one falls back to identity when the leader has no bound
 * instance, no owner, or an owner without isometric parameters. The constructor turns the strategy
 * list into a lookup keyed by binding kind. Public operations check their arguments, then pass
 * either precomputed global positions or a transformer delegate to same-named overloads.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelRepository.CommonFamilyHelpers;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.SpaceModel;
using Galmeria.ModelsRepository.Views;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Length = Galmeria.Common.InternationalSystemOfUnits.Meter;

namespace Galmeria.ModelsRepository.Utils;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentLeaderTransformer : IConcurrentLeaderTransformer, IConcurrentLeaderGlobalPositionProvider
{
	/// <summary>
	/// Supplies both the bound instance's transformation and the family ids that transformation
	/// depends on, so position reads and dependency reports use the same source.
	/// </summary>
	private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;

	/// <summary>
	/// Maps each binding kind to the strategy whose LeaderPositionBindingKind property reports it;
	/// filled once in the constructor.
	/// </summary>
	private readonly ConstantDictionary<LeaderPositionBindingKind, ILeaderTransformStrategy> _leaderTransformStrategies;

	public ConcurrentLeaderTransformer(IConcurrentProductInstanceTransformationProvider instanceTransformationProvider, IReadOnlyList<ILeaderTransformStrategy> leaderTransformStrategies)
	{
		Guard.ThrowIf.Argument.IsNull(leaderTransformStrategies);
		Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider);
		_instanceTransformationProvider = instanceTransformationProvider;
		_leaderTransformStrategies = leaderTransformStrategies.ToConstantDictionary<ILeaderTransformStrategy, LeaderPositionBindingKind>(static (strategy) =>
		{
			return strategy.LeaderPositionBindingKind;
		});
	}

	/// <summary>
	/// Returns the same positions as GetGlobalPositions, plus the family ids whose change would
	/// alter them. These are the bound instance's transformation dependencies and, when the owner
	/// view has isometric parameters, that parameters family, whose projection matrix serves as the
	/// camera transformation.
	/// </summary>
	public LeaderPositionParameters GetGlobalPositionsWithDependencies(IRepositoryReadAccess readAccess, ILeaderBase leader, out IReadOnlyList<FamilyId> dependencies)
	{
		Guard.ThrowIf.Argument.IsNull(leader);
		Guard.ThrowIf.Argument.IsNull(readAccess);
		ProductInstanceId boundProductInstanceId = leader.IdOfBoundProductInstance;
		// A leader with ProductInstanceId.Empty has identity as its instance transformation, so it
		// adds no dependencies and the provider is not asked.
		List<FamilyId> result = ((boundProductInstanceId == ProductInstanceId.Empty) ? new List<FamilyId>() : _instanceTransformationProvider.GetProductInstanceTransformationDependenciesFamilyIds(readAccess, boundProductInstanceId));
		if (TryGetIsometricOwnerViewParameters(readAccess, leader.FamilyId, out var isometricParameters))
		{
			result.Add(isometricParameters.FamilyId);
		}
		dependencies = result;
		return GetGlobalPositions(readAccess, leader);
	}

	/// <summary>
	/// Rejects a productInstanceIdToBind whose IsValid is false before any repository read.
	/// </summary>
	public void BindLeaderPositionToProductInstance<TLeader>(IRepositoryReadAccess readAccess, PredefinedFamily<TLeader> leaderFamily, LeaderPositionBindingKind bindingKind, ProductInstanceId productInstanceIdToBind) where TLeader : class, ILeaderBase
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		Guard.ThrowIf.Argument.IsStructNotInitialized(productInstanceIdToBind.IsValid);
		// Reads the leader's global positions under its current binding before the bind, so the
		// overload gets where the leader sits now rather than a value recomputed after the binding
		// changes.
		LeaderPositionParameters leaderGlobalPositions = GetGlobalPositions(readAccess, leaderFamily.Facade());
		BindLeaderPositionToProductInstance(readAccess, leaderFamily, bindingKind, productInstanceIdToBind, in leaderGlobalPositions);
	}

	/// <summary>
	/// Shares one shift routine with TransformExtensionLinePosition; only the transformer delegate
	/// differs, and here it is LeaderPositionTransformer.
	/// </summary>
	public void TransformLeaderPosition<TLeader>(IRepositoryReadAccess readAccess, PredefinedFamily<TLeader> leaderFamily, in SpaceVector modelShift) where TLeader : class, ILeaderBase
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		TransformLeaderPosition(readAccess, leaderFamily, in modelShift, LeaderPositionTransformer);
	}

	/// <summary>
	/// Same routine as TransformLeaderPosition, but the ExtensionLinePositionTransformer delegate
	/// decides how the shift is applied.
	/// </summary>
	public void TransformExtensionLinePosition<TLeader>(IRepositoryReadAccess readAccess, PredefinedFamily<TLeader> leaderFamily, in SpaceVector modelShift) where TLeader : class, ILeaderBase
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		TransformLeaderPosition(readAccess, leaderFamily, in modelShift, ExtensionLinePositionTransformer);
	}

	/// <summary>
	/// Splits a model shift into its planar part and its height; a shift of (1, 2, 3) yields
	/// XyShift (1, 2) and ZShift 3.
	/// </summary>
	private static (Position2D XyShift, Length ZShift) SplitShift(in SpaceVector shift)
	{
		return (new Position2D(shift.X, shift.Y), shift.Z);
	}

	/// <summary>
	/// Builds the three matrices, using identity for world, and hands them to the variant that
	/// transforms only unbound positions. For a leader with no bound instance and no isometric
	/// owner view, all three are identity.
	/// </summary>
	private LeaderPositionParameters GetGlobalPositions(IRepositoryReadAccess readAccess, ILeaderBase leader)
	{
		ILeaderBase leaderFacade = leader;
		TransformationMatrixStruct boundInstanceTransformation = GetInstanceTransformation(readAccess, leader.IdOfBoundProductInstance);
		TransformationMatrixStruct worldTransformation = TransformationMatrixStruct.Identity;
		TransformationMatrixStruct cameraTransformation = GetCameraTransformation(readAccess, leader.FamilyId);
		return GetGlobalPositionsTransformingOnlyUnbound(leaderFacade, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
	}

	private TransformationMatrixStruct GetInstanceTransformation(IRepositoryReadAccess readAccess, ProductInstanceId productInstanceId)
	{
		if (productInstanceId == ProductInstanceId.Empty)
		{
			return TransformationMatrixStruct.Identity;
		}
		// The provider's result is explicitly cast to the struct matrix type that the position
		// calculations take.
		return (TransformationMatrixStruct)_instanceTransformationProvider.GetProductInstanceTransformation(readAccess, productInstanceId);
	}

	private static TransformationMatrixStruct GetCameraTransformation<TLeader>(PredefinedFamily<TLeader> leader) where TLeader : class, ILeaderBase
	{
		if (!leader.TryGetFamilyOwner(out var owner))
		{
			return TransformationMatrixStruct.Identity;
		}
		return GetCameraTransformation(owner.AsProductView().AsReadOnly());
	}

	/// <summary>
	/// Uses the isometric projection matrix as the camera transformation; a view without isometric
	/// parameters gets identity.
	/// </summary>
	private static TransformationMatrixStruct GetCameraTransformation(IReadOnlyProductView leaderOwner)
	{
		if (!leaderOwner.TryGetPredefinedFacade<IIsometricDwgViewParameters>(out var isometricParameters))
		{
			return TransformationMatrixStruct.Identity;
		}
		return isometricParameters.ProjectionTransformationMatrix.Matrix;
	}

	/// <summary>
	/// Takes the ShowProjection flag only from space view parameters; a view without them gives
	/// false.
	/// </summary>
	private static bool GetShowProjection(IReadOnlyProductView view)
	{
		if (view.TryGetPredefinedFacade<ISpaceDwgViewParameters>(out var viewParameters))
		{
			return viewParameters.ShowProjection;
		}
		return false;
	}

	/// <summary>
	/// On false, productView is null, as MaybeNullWhen(false) tells callers.
	/// </summary>
	private static bool TryGetOwnerView<TLeader>(PredefinedFamily<TLeader> leaderFamily, [MaybeNullWhen(false)] out IReadOnlyProductView productView) where TLeader : class, ILeaderBase
	{
		if (leaderFamily.TryGetFamilyOwner(out var owner))
		{
			productView = owner.AsProductView().AsReadOnly();
			return true;
		}
		productView = null;
		return false;
	}

	/// <summary>
	/// Both the dependency report and the read-access camera lookup call this, so they agree on
	/// which family supplies the projection. Returns false when the leader family has no owner or
	/// the owner view lacks isometric parameters.
	/// </summary>
	private static bool TryGetIsometricOwnerViewParameters(IRepositoryReadAccess readAccess, FamilyId leaderFamilyId, [MaybeNullWhen(false)] out IIsometricDwgViewParameters isometricViewParameters)
	{
		if (!readAccess.TryGetFamilyOwner(leaderFamilyId, out var owner))
		{
			isometricViewParameters = null;
			return false;
		}
		return owner.AsProductView().TryGetPredefinedFacade<IIsometricDwgViewParameters>(out isometricViewParameters);
	}

	private static TransformationMatrixStruct GetCameraTransformation(IRepositoryReadAccess readAccess, FamilyId leaderFamilyId)
	{
		if (!TryGetIsometricOwnerViewParameters(readAccess, leaderFamilyId, out var isometricParameters))
		{
			return TransformationMatrixStruct.Identity;
		}
		return isometricParameters.ProjectionTransformationMatrix.Matrix;
	}

	/// <summary>
	/// The explicit members for both interfaces pass their arguments unchanged to the class's own
	/// members.
	/// </summary>
	void IConcurrentLeaderTransformer.BindLeaderPositionToProductInstance<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, LeaderPositionBindingKind bindingKind, ProductInstanceId productInstanceIdToBind, in LeaderPositionParameters globalPositionParameters)
	{
		BindLeaderPositionToProductInstance(readAccess, leaderFamily, bindingKind, productInstanceIdToBind, in globalPositionParameters);
	}

	void IConcurrentLeaderTransformer.SetGlobalPositions<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, in LeaderPositionParameters globalPositionParameters)
	{
		SetGlobalPositions(readAccess, leaderFamily, in globalPositionParameters);
	}

	void IConcurrentLeaderTransformer.TransformLeaderPosition<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, in SpaceVector modelShift)
	{
		TransformLeaderPosition(readAccess, leaderFamily, in modelShift);
	}

	void IConcurrentLeaderTransformer.TransformExtensionLinePosition<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, in SpaceVector modelShift)
	{
		TransformExtensionLinePosition(readAccess, leaderFamily, in modelShift);
	}

	LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositionsTransformingOnlyUnbound(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		return GetGlobalPositionsTransformingOnlyUnbound(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
	}

	LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositionsTransformingWholeLeader(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
	{
		return GetGlobalPositionsTransformingWholeLeader(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
	}

	/// <summary>
	/// Builds new parameters from the old ones and a shift instead of changing them; the in
	/// modifiers pass both structs by readonly reference.
	/// </summary>
	private delegate LeaderPositionParameters LeaderPositionParametersTransformer(in LeaderPositionParameters oldParameters, in SpaceVector shift, bool showProjection);
}
