/*
 * Presents read-only views over a connection data access. Most lookups forward to TryGetObject
 * with the wanted read-only interface, so an id whose object has another type yields false.
 * Product and custom family description lookups by model go through root objects, while undo/redo
 * counters come straight from the provider's read access. An ObjectAccessStrategy, Available by
 * default, filters out objects that are not accessible. The interruption callback is only polled
 * when InterruptionRequired is read.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Implementation.Connection;

/// <summary>
/// The read side of a connection: the objects of the connection data access seen through their
/// read-only interfaces, and the undo and redo state of the data provider.
/// </summary>
internal class RepositoryReadAccess : IRepositoryReadAccess
{
    /// <summary>
    /// Called on every read of InterruptionRequired; write transactions pass one that always
    /// returns false.
    /// </summary>
    private readonly Func<bool> _interruptionRequired;

    public RepositoryReadAccess(IRepositoryConnectionDataAccess connectionDataAccess, Func<bool> interruptionRequired)
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(interruptionRequired);

        ConnectionDataAccess = connectionDataAccess;
        _interruptionRequired = interruptionRequired;
    }

    internal IRepositoryConnectionDataAccess ConnectionDataAccess { get; }

    /// <summary>
    /// Predefined descriptions come first, then custom ones. The custom ones are read from root
    /// objects again each time the sequence is enumerated.
    /// </summary>
    public IEnumerable<IFamilyDescription> FamilyDescriptions
        => ConnectionDataAccess.FamilyFacadeSchema.PredefinedFamilyDescriptions.AsEnumerable().Cast<IFamilyDescription>().Concat(CustomFamilyDescriptions);

    /// <summary>
    /// Roots that are ICustomFamilyDescription but not IReadOnlyCustomFamilyDescription are dropped
    /// by OfType.
    /// </summary>
    public IEnumerable<IReadOnlyCustomFamilyDescription> CustomFamilyDescriptions
        => ConnectionDataAccess.GetRootObjects<ICustomFamilyDescription>().OfType<IReadOnlyCustomFamilyDescription>();

    public bool InterruptionRequired => _interruptionRequired();

    public bool CanUndo => ConnectionDataAccess.ReadAccess().CanUndo;

    public bool CanRedo => ConnectionDataAccess.ReadAccess().CanRedo;

    public int UndoStackCount => ConnectionDataAccess.ReadAccess().UndoStackCount;

    public int RedoStackCount => ConnectionDataAccess.ReadAccess().RedoStackCount;

    /// <summary>
    /// The result is materialized, so it holds the products accessible under the strategy at the
    /// moment of the call.
    /// </summary>
    public IReadOnlyList<IReadOnlyProduct> GetProducts(ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        => ConnectionDataAccess.GetRootObjects<IProduct>()
                               .Select(product => product.AsReadOnly())
                               .WithObjectAccess(objectAccessStrategy)
                               .ToList();

    public bool TryGetRepositoryPropertyDescription(InstanceId descriptionId, [MaybeNullWhen(false)] out IReadOnlyRepositoryPropertyDescription repositoryPropertyDescription)
        => ConnectionDataAccess.TryGetObject(descriptionId, out repositoryPropertyDescription);

    public bool TryGetProduct(ModelId modelId, [MaybeNullWhen(false)] out IReadOnlyProduct product, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
    {
        // The product must be the model's root and accessible under the strategy; if either check
        // fails, the method returns false with product null.
        if (ConnectionDataAccess.TryGetRootObject(modelId, out IProduct? writableProduct) && ((IDeprecatable)writableProduct).IsObjectAccessible(objectAccessStrategy))
        {
            product = writableProduct.AsReadOnly();
            return true;
        }

        product = null;
        return false;
    }

    /// <summary>
    /// This overload looks the product up by its id and leaves the accessibility check to the
    /// TryGetObject overload that takes a strategy.
    /// </summary>
    public bool TryGetProduct(ProductId productId, [MaybeNullWhen(false)] out IReadOnlyProduct product, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        => ConnectionDataAccess.TryGetObject(productId.AsUntyped(), out product, objectAccessStrategy);

    public bool TryGetCustomFamilyDescription(ModelId modelId, [MaybeNullWhen(false)] out IReadOnlyCustomFamilyDescription customFamilyDescription)
    {
        // A root that does not implement IReadOnlyCustomFamilyDescription gives false, just like a
        // missing model.
        if (ConnectionDataAccess.TryGetRootObject(modelId, out ICustomFamilyDescription? description) && description is IReadOnlyCustomFamilyDescription readOnly)
        {
            customFamilyDescription = readOnly;
            return true;
        }

        customFamilyDescription = null;
        return false;
    }

    public bool TryGetProductInstance(ProductInstanceId productInstanceId, [MaybeNullWhen(false)] out IReadOnlyProductInstance productInstance)
        => ConnectionDataAccess.TryGetObject(productInstanceId.AsUntyped(), out productInstance);

    public bool TryGetProductView(ViewId viewId, [MaybeNullWhen(false)] out IReadOnlyProductView productView)
        => ConnectionDataAccess.TryGetObject(viewId.AsUntyped(), out productView);

    public bool TryGetProductView<T>(ViewId viewId, [MaybeNullWhen(false)] out T productView) where T : class, IReadOnlyProductView
        => ConnectionDataAccess.TryGetObject(viewId.AsUntyped(), out productView);

    public bool TryGetCustomFamily(FamilyId familyId, [MaybeNullWhen(false)] out IReadOnlyCustomFamily customFamily)
        => ConnectionDataAccess.TryGetObject(familyId.AsUntyped(), out customFamily);

    public bool TryGetFamily(FamilyId familyId, [MaybeNullWhen(false)] out IReadOnlyFamily family)
        => ConnectionDataAccess.TryGetObject(familyId.AsUntyped(), out family);

    public bool TryGetPredefinedFamily(FamilyId familyId, [MaybeNullWhen(false)] out IReadOnlyPredefinedFamily predefinedFamily)
        => ConnectionDataAccess.TryGetObject(familyId.AsUntyped(), out predefinedFamily);

    public bool TryGetProductInstanceComposition(InstanceId instanceId, [MaybeNullWhen(false)] out IReadOnlyProductInstanceComposition productInstanceComposition,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        => ConnectionDataAccess.TryGetObject(instanceId, out productInstanceComposition, objectAccessStrategy);

    public bool TryGetFamilyComposition(InstanceId instanceId, [MaybeNullWhen(false)] out IReadOnlyFamilyComposition familyComposition,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        => ConnectionDataAccess.TryGetObject(instanceId, out familyComposition, objectAccessStrategy);

    /// <summary>
    /// The cloning access receives both the connection data access and this read access.
    /// </summary>
    public ICloningRepositoryReadAccess GetCloningRepositoryReadAccess() => new CloningRepositoryAccess(ConnectionDataAccess, this);

    /// <summary>
    /// Returns false both for ids with no object and for objects that are not accessible under the
    /// Available strategy.
    /// </summary>
    public bool IsAvailableObject(InstanceId objectId)
        => ConnectionDataAccess.TryGetObject(objectId, out IRepositoryObject? repositoryObject) && repositoryObject.IsObjectAccessible(ObjectAccessStrategy.Available);

    public ITypeDefinition GetTypeDefinition(Type type) => ConnectionDataAccess.TypeDefinitionSchema.GetTypeDefinition(type);

    public ConstantList<ITypeDefinition> GetTypeDefinitions() => ConnectionDataAccess.TypeDefinitionSchema.TypeDefinitions;

    public bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind)
        => ConnectionDataAccess.TryGetFamilyOwnerKind(familyId, out familyOwnerKind);

    public bool TryGetFamilyOwner(FamilyId familyId, out OneOfReadOnlyFamilyOwners familyOwner)
    {
        var result = ConnectionDataAccess.TryGetFamilyOwner(familyId, out var owner);
        // On failure familyOwner is default and the writable owner is not converted.
        familyOwner = result ? owner.AsReadOnly() : default;
        return result;
    }

    public FamilyFacadeId GetFamilyFacadeId(FamilyId familyId) => ConnectionDataAccess.GetFacadeId(familyId);
}
