/*
 * Resolves, for a family id, its facade id and its owner, caching per-object answers for the life
 * of the helper instance. Owner resolution has two stages: TryGetFamilyOwnerKind classifies the
 * family from the model's root object, then TryGetFamilyOwner fetches the matching product,
 * product instance or view through the data access. Facade ids come from the predefined family
 * data or, for custom families, from the referenced description data. Each of the three caches is
 * keyed by the family id's DataObjectId and locked on itself; only successful lookups are stored,
 * and entries are never removed.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FamilyHelper : IFamilyHelper
{
	private readonly Dictionary<RepositoryObjectId, FamilyFacadeId> _cacheOfFacadeIds = new();
	private readonly Dictionary<RepositoryObjectId, FamilyOwnerKind> _cacheOfFamilyOwners = new();
	/// <summary>
	/// Stores the view id rather than the view, so each cache hit fetches the view again, and that
	/// fetch can still fail.
	/// </summary>
	private readonly Dictionary<RepositoryObjectId, ViewId> _cacheOfViewFamilyOwners = new();

	public FamilyFacadeId GetFamilyFacadeId(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess)
	{
		Guard.ThrowIf.Argument.IsNull(dataAccess);

		var fieldIdToGet = familyId.DataObjectId;

		// The lock spans the slow lookup so that two threads missing the same key cannot both
		// reach Add, which would throw on the duplicate; an exception from GetFacadeIdSlow leaves
		// nothing cached.
		lock (_cacheOfFacadeIds)
		{
			if (_cacheOfFacadeIds.TryGetValue(fieldIdToGet, out var familyFacadeId))
				return familyFacadeId;

			familyFacadeId = GetFacadeIdSlow(fieldIdToGet, dataAccess);

			_cacheOfFacadeIds.Add(fieldIdToGet, familyFacadeId);

			return familyFacadeId;
		}
	}

	public bool TryGetFamilyOwnerKind(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out FamilyOwnerKind familyOwnerKind)
	{
		Guard.ThrowIf.Argument.IsNull(dataAccess);

		var repositoryObjectId = familyId.DataObjectId;

		lock (_cacheOfFamilyOwners)
		{
			// The cache keeps the kind found for the object id alone; the context part of the
			// family id is applied below on every call.
			if (!_cacheOfFamilyOwners.TryGetValue(repositoryObjectId, out var familyOwnerOfRepositoryObject))
			{
				if (!TryGetFamilyOwnerOfRepositoryObject(repositoryObjectId, dataAccess, out familyOwnerOfRepositoryObject))
				{
					familyOwnerKind = default;

					return false;
				}

				_cacheOfFamilyOwners.Add(repositoryObjectId, familyOwnerOfRepositoryObject);
			}

			// A Product owner is split by context: for example, a cached Product with a non-empty
			// context yields ProductInstance, while an empty context keeps Product.
			familyOwnerKind = familyOwnerOfRepositoryObject switch
			{
				FamilyOwnerKind.Product => familyId.IsContextEmpty ? FamilyOwnerKind.Product : FamilyOwnerKind.ProductInstance,
				FamilyOwnerKind.ProductInstance => FamilyOwnerKind.ProductInstance,
				FamilyOwnerKind.View => FamilyOwnerKind.View,
				_ => throw new ArgumentOutOfRangeException(nameof(familyOwnerOfRepositoryObject), familyOwnerOfRepositoryObject, null),
			};

			return true;
		}
	}

	public bool TryGetFamilyOwner(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out OneOfFamilyOwners familyOwner)
	{
		Guard.ThrowIf.Argument.IsNull(dataAccess);

		familyOwner = default;

		if (!TryGetFamilyOwnerKind(familyId, dataAccess, out var familyOwnerKind))
			return false;

		var repositoryObjectId = familyId.DataObjectId;

		// ProductInstance owners are looked up by the family id's bottom instance id, and Product
		// owners by the model's root object.
		return familyOwnerKind switch
		{
			FamilyOwnerKind.Product => TryGetProductFamilyOwner(dataAccess, repositoryObjectId.ModelId, out familyOwner),
			FamilyOwnerKind.ProductInstance => TryGetProductInstanceFamilyOwner(dataAccess, familyId.GetBottomInstanceId(), out familyOwner),
			FamilyOwnerKind.View => TryGetViewFamilyOwner(dataAccess, familyId, out familyOwner),
			_ => throw new ArgumentOutOfRangeException(nameof(familyOwnerKind), familyOwnerKind, null),
		};
	}

	private static bool TryGetProductInstanceFamilyOwner(
		IRepositoryConnectionDataAccess dataAccess,
		ProductInstanceId productInstanceId,
		out OneOfFamilyOwners productInstanceFamilyOwner)
	{
		if (dataAccess.TryGetObject(productInstanceId.AsUntyped(), out IProductInstance? iProductInstance))
		{
			productInstanceFamilyOwner = new OneOfFamilyOwners(iProductInstance);

			return true;
		}

		productInstanceFamilyOwner = default;

		return false;
	}

	private static bool TryGetProductFamilyOwner(IRepositoryConnectionDataAccess dataAccess, ModelId modelId, out OneOfFamilyOwners productFamilyOwner)
	{
		if (dataAccess.TryGetRootObject(modelId, out IProduct? product))
		{
			productFamilyOwner = new OneOfFamilyOwners(product);
			return true;
		}

		productFamilyOwner = default;

		return false;
	}

	private bool TryGetViewFamilyOwner(IRepositoryConnectionDataAccess dataAccess, FamilyId familyId, out OneOfFamilyOwners viewFamilyOwner)
	{
		viewFamilyOwner = default;

		// Families made by template are resolved first, outside the lock and without caching, from
		// the top id of their context.
		if (TryGetTargetViewForFamilyByTemplate(dataAccess, familyId, out viewFamilyOwner))
			return true;

		lock (_cacheOfViewFamilyOwners)
		{
			var fieldIdToGet = familyId.DataObjectId;

			if (_cacheOfViewFamilyOwners.TryGetValue(fieldIdToGet, out var viewId))
			{
				// A cached view id that no longer resolves returns false but stays in the cache.
				if (!dataAccess.TryGetObject(viewId.AsUntyped(), out IProductView? cachedProductView))
					return false;

				viewFamilyOwner = new OneOfFamilyOwners(cachedProductView);

				return true;
			}

			if (!TryGetViewContainingFamily(fieldIdToGet, dataAccess, out var productView))
				return false;

			_cacheOfViewFamilyOwners.Add(fieldIdToGet, productView.Id);

			viewFamilyOwner = new OneOfFamilyOwners(productView);

			return true;
		}
	}

	private static bool TryGetTargetViewForFamilyByTemplate(IRepositoryConnectionDataAccess dataAccess, FamilyId familyId, out OneOfFamilyOwners viewFamilyOwner)
	{
		if (FamilyByTemplateIdProvider.IsFamilyByTemplate(familyId))
		{
			var viewId = GetTargetViewIdForFamilyByTemplate(familyId);
			if (dataAccess.TryGetObject(viewId.AsUntyped(), out IProductView? productView))
			{
				viewFamilyOwner = new OneOfFamilyOwners(productView);
				return true;
			}
		}

		viewFamilyOwner = default;

		return false;
	}

	private static bool TryGetViewContainingFamily(RepositoryObjectId repositoryObjectId, IRepositoryConnectionDataAccess dataAccess, [MaybeNullWhen(false)] out IProductView viewContainingFamily)
	{
		if (!dataAccess.TryGetRootObject(repositoryObjectId.ModelId, out IProduct? product))
		{
			viewContainingFamily = default;
			return false;
		}

		// The first view in ModelViews order that contains the family is taken.
		foreach (var productView in product.ModelViews)
		{
			if (productView.ContainsFamily(repositoryObjectId))
			{
				viewContainingFamily = productView;
				return true;
			}
		}

		viewContainingFamily = default;

		return false;
	}

	private static bool TryGetFamilyOwnerOfRepositoryObject(
		RepositoryObjectId id,
		IRepositoryConnectionDataAccess dataAccess,
		out FamilyOwnerKind familyOwnerKind)
	{
		if (!dataAccess.TryGetRootObject(id.ModelId, out IRepositoryRootObject? rootObject))
		{
			familyOwnerKind = default;

			return false;
		}

		// The kind depends on the model's root object: a product owns the family directly or
		// through any of its views, a configuration is taken as ProductInstance without a
		// containment check, and any other root type throws.
		switch (rootObject)
		{
			case IProduct product:
			{
				// The product itself is checked before its views, so a family found in both counts
				// as Product.
				if (product.ContainsFamily(id))
				{
					familyOwnerKind = FamilyOwnerKind.Product;

					return true;
				}

				if (product.AnyViewContainsFamily(id))
				{
					familyOwnerKind = FamilyOwnerKind.View;

					return true;
				}

				familyOwnerKind = default;

				return false;
			}
			case IConfiguration:
			{
				familyOwnerKind = FamilyOwnerKind.ProductInstance;

				return true;
			}
			default:
				throw new ArgumentOutOfRangeException(nameof(rootObject), rootObject.GetType(), null);
		}
	}

	private static FamilyFacadeId GetFacadeIdSlow(RepositoryObjectId id, IRepositoryConnectionDataAccess dataAccess)
	{
		var dataDescriptor = dataAccess.GetObjectDataDescription(id);
		var readAccess = dataAccess.ReadAccess();

		// Predefined families hold the facade id on themselves; custom families hold it on a
		// separate description object reached through the CustomFamilyDescription reference.
		if (dataDescriptor is IDataDescriptor<PredefinedFamilyData> predefinedFamilyDataDescriptor)
		{
			var fieldIdToGet = predefinedFamilyDataDescriptor.Data.FamilyId.FieldId;

			return readAccess.GetValue<FamilyFacadeId>(id, fieldIdToGet);
		}

		if (dataDescriptor is IDataDescriptor<CustomFamilyData> customFamilyDataDescriptor)
		{
			var customFamilyDescriptionReferenceField = customFamilyDataDescriptor.Data.CustomFamilyDescription;
			var referenceId = readAccess.GetReferenceId(id, customFamilyDescriptionReferenceField.FieldId);

			// A missing reference, or a referenced object whose data is not
			// CustomFamilyDescriptionData, throws instead of returning a default id.
			Guard.ThrowIf.Variable.IsNull(referenceId);

			var customFamilyDescriptionDataDescriptor = dataAccess.GetObjectDataDescription(referenceId) as IDataDescriptor<CustomFamilyDescriptionData>;

			Guard.ThrowIf.Variable.IsNull(customFamilyDescriptionDataDescriptor, "data");

			var fieldIdToGet = customFamilyDescriptionDataDescriptor.Data.FamilyId.FieldId;

			return readAccess.GetValue<FamilyFacadeId>(referenceId, fieldIdToGet);
		}

		throw new ArgumentException($"Family with id ({id}) not PredefinedFamily or CustomFamily");
	}

	private static ViewId GetTargetViewIdForFamilyByTemplate(FamilyId familyId)
	{
		// The view id reuses the top context id of the family id, so template families under the
		// same top context map to the same view.
		return new ViewId(familyId.ContextId.GetTopContextId());
	}
}
