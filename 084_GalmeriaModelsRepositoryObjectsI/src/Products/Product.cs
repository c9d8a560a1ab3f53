/*
 * Exposes a product root object over ProductData through writable and read-only interfaces
 * covering three reference collections: nested product instances, views and families. Family
 * lookups by facade id try a per-collection cache first, then scan the family collection and pass
 * the result back to the cache. Adding and removing families keep that cache entry updated. A
 * single-kind family description is added only when no family with the same facade id is found;
 * multiple-kind ones can be added again and again. The read-only interface members mostly reuse
 * the same lookups and wrap their results with AsReadOnly or read-only value types.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Objects.Implementation.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation.Products;

/// <summary>
/// The root object of a product's model: its families, the instances of other products placed in
/// it and its views. Families are looked up by facade id through the collection's cache, as the
/// views do.
/// </summary>
[DataType("Product")]
public sealed class Product : RepositoryRootObject<ProductData>, IProduct, IReadOnlyProduct, IFamilyComposition, IReadOnlyFamilyComposition
{
    public Product(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<Product, ProductData, IProduct, IReadOnlyProduct> dataDescriptor)
        : base(id, connectionDataAccess, dataDescriptor)
    {
        ThrowIf.Argument.IsNull(connectionDataAccess);
        ThrowIf.Argument.IsNull(dataDescriptor);
    }

    #region Identity

    /// <summary>
    /// Wraps the base instance id in a new ProductId on each read, while ProductId below gives only
    /// the model id of the underlying data object.
    /// </summary>
    public new ProductId Id => new(base.Id);

    /// <summary>
    /// The model that AddFamily passes to CreateFamily, so new families are made in the product's
    /// own model.
    /// </summary>
    public ModelId ProductId => base.Id.DataObjectId.ModelId;

    /// <summary>
    /// A product is deprecated while it carries the deprecation mark family (the restorer removes it).
    /// </summary>
    public bool Deprecated => ContainsPredefinedFamilies<IDeprecatedObject>();

    public new IReadOnlyProduct AsReadOnly() => this;

    /// <summary>
    /// These explicit implementations all return this object, seen through the narrower interface.
    /// </summary>
    IReadOnlyProductInstanceComposition IProductInstanceComposition.AsReadOnly() => this;

    IReadOnlyFamilyComposition IFamilyComposition.AsReadOnly() => this;

    IFamilyComposition IProductInstanceComposition.AsFamilyComposition() => this;

    IReadOnlyFamilyComposition IReadOnlyProductInstanceComposition.AsFamilyComposition() => this;

    /// <summary>
    /// Prefixes each nested id with this product's context id through AppendToTop and builds the
    /// list at once with ToList; an empty input gives an empty list.
    /// </summary>
    public IEnumerable<ProductInstanceId> AppendContextToAllIds(IReadOnlyList<ProductInstanceId> nestedInstances)
    {
        ThrowIf.Argument.IsNull(nestedInstances);
        var contextId = base.Id.ContextId;
        return nestedInstances.Select(id => id.AppendToTop(contextId)).ToList();
    }

    #endregion
    #region Product instances

    /// <summary>
    /// Evaluated on each access; the writing members below go through it, while the enumerations
    /// read the same Data.ProductInstances field.
    /// </summary>
    private IReferenceCollection<IProductInstance> ProductInstancesCollection => GetCollection<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances);

    public IEnumerable<IProductInstance> NestedInstances => GetCollectionReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances);

    IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.NestedInstances =>
        GetCollectionReadOnlyReferences<IProductInstance, IReadOnlyProductInstance>(Data.ProductInstances);

    /// <summary>
    /// The new instance is made in this product's model and places the given product.
    /// </summary>
    public IProductInstance NewProductInstance(IProduct product)
    {
        ThrowIf.Argument.IsNull(product);
        var productInstance = ProductInstancesCollection.New<IProductInstance>();
        productInstance.Product = product;
        return productInstance;
    }

    public void AddClonedProductInstance(IProductInstance instance)
    {
        ThrowIf.Argument.IsNull(instance);
        ProductInstancesCollection.Add(instance);
    }

    public bool RemoveProductInstance(IProductInstance productInstance)
    {
        ThrowIf.Argument.IsNull(productInstance);
        return RemoveProductInstance(productInstance.Id.DataObjectId);
    }

    public bool RemoveProductInstance(RepositoryObjectId productInstanceId)
    {
        ThrowIf.Argument.IsNull(productInstanceId);
        // An id that is not in the collection returns false without calling Remove, so true means
        // something was removed.
        if (!ProductInstancesCollection.Contains(productInstanceId))
            return false;

        ProductInstancesCollection.Remove(productInstanceId);
        return true;
    }

    public bool ContainsProductInstance(IReadOnlyProductInstance productInstance)
    {
        ThrowIf.Argument.IsNull(productInstance);
        return ProductInstancesCollection.Contains(productInstance.Id.DataObjectId);
    }

    public List<IProductInstance> SelectProductInstances(IProductInstancesFilter filter)
    {
        ThrowIf.Argument.IsNull(filter);
        // Selection starts from NestedInstances and passes on the filter's predicate and depth
        // search flag; how deep it goes is decided by ProductInstancesSelector.
        return ProductInstancesSelector.Select(NestedInstances, filter.Predicate, filter.DepthSearch);
    }

    /// <summary>
    /// Runs the writable selection and converts each result with AsReadOnly.
    /// </summary>
    IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.SelectProductInstances(IProductInstancesFilter filter) =>
        SelectProductInstances(filter).Select(x => x.AsReadOnly());

    #endregion
    #region Views

    private IReferenceCollection<IProductView> ModelViewsCollection => GetCollection<IProductView, IReadOnlyProductView>(Data.ModelViews);

    public IEnumerable<IProductView> ModelViews => GetCollectionReferences<IProductView, IReadOnlyProductView>(Data.ModelViews);

    public IEnumerable<IReadOnlyProductView> ModelViewsRead => GetCollectionReadOnlyReferences<IProductView, IReadOnlyProductView>(Data.ModelViews);

    public TView NewView<TView>() where TView : class, IProductView => ModelViewsCollection.New<TView>();

    public void AddView(IProductView view)
    {
        ThrowIf.Argument.IsNull(view);
        ModelViewsCollection.Add(view);
    }

    public void RemoveView(IProductView view)
    {
        ThrowIf.Argument.IsNull(view);
        ModelViewsCollection.Remove(view);
    }

    public void ClearViews() => ModelViewsCollection.Clear();

    public bool AnyViewContainsFamily(RepositoryObjectId repositoryObjectId)
    {
        ThrowIf.Argument.IsNull(repositoryObjectId);
        // True when any view's family composition contains the object id; with no views it is
        // false.
        return ModelViews.Any(view => view.AsFamilyComposition().ContainsFamily(repositoryObjectId));
    }

    #endregion
    #region Families

    private IEnumerable<IFamily> FamiliesForWrite => GetCollectionReferences<IFamily, IReadOnlyFamily>(Data.Families);

    private IEnumerable<IReadOnlyFamily> FamiliesForRead => GetCollectionReadOnlyReferences<IFamily, IReadOnlyFamily>(Data.Families);

    private IReferenceCollection<IFamily> FamiliesCollection => GetCollection<IFamily, IReadOnlyFamily>(Data.Families);

    /// <summary>
    /// Each enumeration wraps the families anew in ProductFamily values.
    /// </summary>
    public IEnumerable<ProductFamily> Families => FamiliesForWrite.Select(f => new ProductFamily(f));

    IEnumerable<IFamily> IFamilyComposition.Families => FamiliesForWrite;

    IEnumerable<ReadOnlyProductFamily> IReadOnlyProduct.Families => FamiliesForRead.Select(f => new ReadOnlyProductFamily(f));

    IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.Families => FamiliesForRead;

    public bool TryAddFamily(IFamilyDescription familyDescription, out ProductFamily family)
    {
        ThrowIf.Argument.IsNull(familyDescription);
        // A single-kind description that is already present gives false and a default family, and
        // nothing is added.
        if (!CanAddFamilyWithDescription(familyDescription))
        {
            family = default;
            return false;
        }

        family = new ProductFamily(AddFamily(familyDescription));
        return true;
    }

    public bool TryAddPredefinedFamily<TFacade>(out ProductPredefinedFamily<TFacade> family)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
        if (!CanAddFamilyWithDescription(familyDescription))
        {
            family = default;
            return false;
        }

        // The cast expects a predefined description to create an IPredefinedFamily; any other
        // family type throws InvalidCastException.
        family = new ProductPredefinedFamily<TFacade>((IPredefinedFamily)AddFamily(familyDescription));
        return true;
    }

    public ProductPredefinedFamily<TFacade> AddPredefinedFamily<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        // Unlike TryAddPredefinedFamily, no presence check runs here, so each call adds a new
        // family.
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
        return new ProductPredefinedFamily<TFacade>((IPredefinedFamily)AddFamily(familyDescription));
    }

    public bool TryAddClonedFamily(IFamily instance)
    {
        ThrowIf.Argument.IsNull(instance);
        if (!CanAddFamilyWithDescription(instance.FamilyDescription))
            return false;

        // The cloned family is added as it is and becomes the cache entry for its facade id,
        // replacing the earlier one.
        FamiliesCollection.Add(instance);
        PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, instance.FamilyDescription.FacadeId, instance);
        return true;
    }

    public bool TryRemoveFamily(ProductFamily family) => TryRemoveFamily(family.Id.DataObjectId);

    /// <summary>
    /// The facade's cache entry goes with the family, so a later lookup scans the collection again.
    /// </summary>
    public bool TryRemoveFamily(RepositoryObjectId familyId)
    {
        ThrowIf.Argument.IsNull(familyId);
        // The family is found by scanning rather than through the cache, because the lookup is by
        // object id and not by facade id.
        var family = FamiliesForWrite.FirstOrDefault(f => f.Id.DataObjectId.Equals(familyId));
        if (family is null)
            return false;

        FamiliesCollection.Remove(familyId);
        // The cache entry for the removed family's facade id is reset to the first remaining
        // family with that facade id, or null if none is left. For example, with two families of
        // one multiple kind, removing the first leaves the second cached.
        PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, family.FamilyDescription.FacadeId,
            FamiliesForWrite.FirstOrDefault(f => f.FamilyDescription.FacadeId == family.FamilyDescription.FacadeId));
        return true;
    }

    /// <summary>
    /// Checks each facade id the schema returns for T and stops at the first one that is present;
    /// Deprecated relies on this.
    /// </summary>
    public bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade =>
        ConnectionDataAccess.FamilyFacadeSchema.GetFacadeIdsByBaseType(typeof(T)).Any(ContainsFamily);

    public bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade =>
        ContainsFamily(ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescription(typeof(T)).FacadeId);

    public bool ContainsFamilies(IFamilyDescription familyDescription)
    {
        ThrowIf.Argument.IsNull(familyDescription);
        return ContainsFamily(familyDescription.FacadeId);
    }

    public bool ContainsFamilies(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return ContainsFamily(facadeId);
    }

    /// <summary>
    /// Unlike the facade-id checks, this asks the collection itself by object id and does not touch
    /// the cache.
    /// </summary>
    public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
    {
        ThrowIf.Argument.IsNull(repositoryObjectId);
        return FamiliesCollection.Contains(repositoryObjectId);
    }

    public bool TryGetPredefinedFamily<T>(out ProductPredefinedFamily<T> family)
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(T));
        // A family found under the facade id that is not an IPredefinedFamily counts as missing.
        if (FindFamily(familyDescription.FacadeId) is IPredefinedFamily instance)
        {
            family = new ProductPredefinedFamily<T>(instance);
            return true;
        }

        family = default;
        return false;
    }

    public ProductPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>() where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        if (!TryGetPredefinedFamily<T>(out var family))
            throw new InvalidOperationException($"Product family {typeof(T)} missed");

        return family;
    }

    ReadOnlyProductPredefinedFamily<T> IReadOnlyProduct.GetPredefinedFamilyOrThrow<T>() =>
        new(GetPredefinedFamilyOrThrow<T>().AsRepositoryObject().AsReadOnly());

    public IEnumerable<ProductPredefinedFamily<T>> GetPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade =>
        FamiliesForWrite.GetPredefinedFamilies<T, ProductPredefinedFamily<T>>(x => new ProductPredefinedFamily<T>(x));

    IEnumerable<ReadOnlyProductPredefinedFamily<T>> IReadOnlyProduct.GetPredefinedFamilies<T>() =>
        FamiliesForRead.GetReadOnlyPredefinedFamilies<T, ReadOnlyProductPredefinedFamily<T>>(x => new ReadOnlyProductPredefinedFamily<T>(x));

    public ProductFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return FindFamily(facadeId) is { } family ? new ProductFamily(family) : null;
    }

    public FamilyId? FirstOrDefaultFamilyId(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return FindFamily(facadeId)?.Id;
    }

    ReadOnlyProductFamily? IReadOnlyProduct.FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return FindFamily(facadeId) is { } family ? new ReadOnlyProductFamily(family.AsReadOnly()) : null;
    }

    IReadOnlyFamily? IReadOnlyFamilyComposition.FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return FindFamily(facadeId)?.AsReadOnly();
    }

    public IEnumerable<ProductFamily> GetFamilies(IFamilyDescription familyDescription)
    {
        ThrowIf.Argument.IsNull(familyDescription);
        return FamiliesForWrite.Where(x => x.FamilyDescription.FacadeId == familyDescription.FacadeId).Select(f => new ProductFamily(f));
    }

    IEnumerable<ReadOnlyProductFamily> IReadOnlyProduct.GetFamilies(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId).Select(f => new ReadOnlyProductFamily(f));
    }

    IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId facadeId)
    {
        ThrowIf.Argument.IsNull(facadeId);
        return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId);
    }

    public bool TryGetPredefinedFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
        // A missing family gives a null facade and false.
        facade = FindFamily(familyDescription.FacadeId)?.As<TFacade>();
        return facade != null;
    }

    public IEnumerable<TFacade> GetPredefinedFacades<TFacade>() where TFacade : class, IPredefinedFamilyFacade =>
        FamiliesForRead.GetReadOnlyPredefinedFamilies<TFacade, TFacade>(x => ConnectionDataAccess.GetFamilyFacade<TFacade>(x));

    public TFacade GetPredefinedFacadeOrThrow<TFacade>() where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade =>
        GetPredefinedFamilyOrThrow<TFacade>().Facade();

    public bool TryGetCustomFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade) where TFacade : class, ICustomFamilyFacade
    {
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescription(typeof(TFacade));
        facade = FindFamily(familyDescription.FacadeId)?.As<TFacade>();
        return facade != null;
    }

    /// <summary>
    /// The family is made in this product's model, added to the collection and cached under its
    /// facade id.
    /// </summary>
    private IFamily AddFamily(IFamilyDescription familyDescription)
    {
        var instance = familyDescription.CreateFamily(ConnectionDataAccess, ProductId);
        FamiliesCollection.Add(instance);
        // The cache then points at the newest family of this facade id, so for multiple kinds
        // FindFamily returns the one added last.
        PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, familyDescription.FacadeId, instance);
        return instance;
    }

    private IFamily? FindFamily(FamilyFacadeId facadeId)
    {
        // A cache hit returns at once without scanning the collection.
        if (TryGetCollectionItemFromCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, out var instance))
            return instance;

        // On a miss, the first family with that facade id is taken and the result, null included,
        // is handed to the cache.
        instance = FamiliesForWrite.FirstOrDefault(f => f.FamilyDescription.FacadeId == facadeId);
        PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, instance);
        return instance;
    }

    private bool ContainsFamily(FamilyFacadeId facadeId) => FindFamily(facadeId) != null;

    /// <summary>
    /// Multiple-kind descriptions always pass; single-kind ones pass only when FindFamily finds
    /// nothing, so a second single-kind family of the same facade id is refused.
    /// </summary>
    private bool CanAddFamilyWithDescription(IFamilyDescription familyDescription) =>
        !familyDescription.IsSingleFamily || !ContainsFamily(familyDescription.FacadeId);

    #endregion
}
