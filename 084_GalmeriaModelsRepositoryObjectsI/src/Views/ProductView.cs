/*
 * Manages the set of families a product view holds, stored as a reference collection in
 * Data.Families. The same collection is exposed as writable IFamily items and as read-only
 * IReadOnlyFamily items, and results are wrapped in ViewFamily, ReadOnlyViewFamily or
 * ViewPredefinedFamily. Lookups by facade id go through FirstOrDefaultFamily, which reads a
 * per-facade-id cache and fills it on a miss. AddFamily also writes to that cache, so the add and
 * lookup paths share state. Facade types are resolved to descriptions or ids through
 * ConnectionDataAccess.FamilyFacadeSchema before any search, and single-family descriptions are
 * limited to one family per facade id.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.CommonValueObjects;
using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Objects.Implementation.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation.Views;

public class ProductView<TDemoViewData> : RepositoryObject<TDemoViewData>, IProductView, IReadOnlyProductView
    where TDemoViewData : ProductViewData, new()
{
    protected ProductView(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess,
        IDataDescriptor<ProductView<TDemoViewData>, TDemoViewData, IProductView, IReadOnlyProductView> dataDescriptor)
        : base(id, connectionDataAccess, dataDescriptor)
    {
        // Checks the data access and descriptor that later members read through
        // ConnectionDataAccess and Data.
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);
    }

    /// <summary>
    /// Resolves Data.Families as writable references; each access builds the enumeration afresh
    /// from the collection.
    /// </summary>
    private IEnumerable<IFamily> FamiliesForWrite => GetCollectionReferences<IFamily, IReadOnlyFamily>(Data.Families);
    
    /// <summary>
    /// Read-only projection of the same collection, used by the read-only interface members and by
    /// predefined-family lookups.
    /// </summary>
    private IEnumerable<IReadOnlyFamily> FamiliesForRead => GetCollectionReadOnlyReferences<IFamily, IReadOnlyFamily>(Data.Families);


    IEnumerable<ReadOnlyViewFamily> IReadOnlyProductView.Families => FamiliesForRead.Select(f => new ReadOnlyViewFamily(f));

    IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.Families => FamiliesForRead;

    public IEnumerable<IFamily> Families => FamiliesForWrite;

    /// <summary>
    /// Mutable handle on Data.Families used for Add, Remove and Contains by object id.
    /// </summary>
    private IReferenceCollection<IFamily> FamiliesCollection => GetCollection<IFamily, IReadOnlyFamily>(Data.Families);

    /// <summary>
    ///     Все семейства без уточнения типа фасада.
    /// </summary>
    IEnumerable<ViewFamily> IProductView.Families => FamiliesForWrite.Select(f => new ViewFamily(f));

    /// <inheritdoc />
    public new ViewId Id => new ViewId(base.Id);

    /// <summary>
    /// Throws only when TryAddFamily refuses, which happens when the description is single-family
    /// and a family with its facade id already exists.
    /// </summary>
    public ViewFamily AddFamilyOrThrow(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        if (!TryAddFamily(familyDescription, out var family))
        {
            throw new InvalidOperationException(
                "Can't add another FamilyType family to view");
        }

        return family;
    }

    /// <summary>
    /// Throwing wrapper over TryAddPredefinedFamily for single-family predefined facades.
    /// </summary>
    public ViewPredefinedFamily<TFacade> AddPredefinedFamilyOrThrow<TFacade>()
        where TFacade : class, ISingleFamilyFacade, IPredefinedFamilyFacade
    {
        if (!TryAddPredefinedFamily<TFacade>(out var family))
        {
            throw new InvalidOperationException(
                "Can't add another TFacade family to view");
        }

        return family;
    }

    /// <inheritdoc />
    public bool TryAddFamily(IFamilyDescription familyDescription, out ViewFamily family)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        // Example: a description with IsSingleFamily true and facade id X, while the view already
        // holds a family with X, fails here, so family is default and false is returned. A
        // multiple-family description always passes.
        if (!CanAddFamilyWithDescription(familyDescription))
        {
            family = default;
            return false;
        }

        // AddFamily creates, stores and caches the instance before it is wrapped.
        family = new ViewFamily(AddFamily(familyDescription));
        return true;
    }

    /// <inheritdoc />
    public bool TryAddClonedFamily(IFamily instance)
    {
        Guard.ThrowIf.Argument.IsNull(instance);
        // Uses the same single-family rule as TryAddFamily, based on the clone's own description.
        if (!CanAddFamilyWithDescription(instance.FamilyDescription))
        {
            return false;
        }

        // Adds the given instance as is, without creating a new family and without writing the
        // facade-id cache.
        FamiliesCollection.Add(instance);
        return true;
    }

    /// <inheritdoc />
    public bool RemoveFamily(ViewFamily family) => RemoveFamily(family.Id);

    /// <inheritdoc />
    public bool TryAddPredefinedFamily<TFacade>(out ViewPredefinedFamily<TFacade> family)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        // Maps the facade type to its predefined description; the facade id from it is the key for
        // both the cache and the scan.
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
        // A cache hit goes straight to the presence check, so the collection is not scanned.
        if (TryGetCollectionItemFromCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(
                Data.Families, familyDescription.FacadeId, out var facadeIdFamily))
        {
            return AddFamilyIfInstanceNotPresented(facadeIdFamily, familyDescription, out family);
        }

        // On a cache miss the read-only families are scanned by facade id; unlike
        // FirstOrDefaultFamily, this result is not put into the cache.
        var interfaceFamily = FamiliesForRead.FirstOrDefault(x => x.FamilyDescription.FacadeId == familyDescription.FacadeId);
        return AddFamilyIfInstanceNotPresented(interfaceFamily, familyDescription, out family);
    }

    private bool AddFamilyIfInstanceNotPresented<TFacade>(IRepositoryObject? instance,
        IPredefinedFamilyDescription familyDescription, out ViewPredefinedFamily<TFacade> family)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        // An existing family with this facade id means a predefined single family is already
        // present, so nothing is added.
        if (instance != null)
        {
            family = default;
            return false;
        }

        // The cast assumes a predefined description creates an IPredefinedFamily; any other family
        // type would throw InvalidCastException here.
        family = new ViewPredefinedFamily<TFacade>((IPredefinedFamily)AddFamily(familyDescription));
        return true;
    }

    private IFamily AddFamily(IFamilyDescription familyDescription)
    {
        // The new family is created for the model that owns this view, taken from the view's own
        // id.
        var instance = familyDescription.CreateFamily(ConnectionDataAccess, base.Id.DataObjectId.ModelId);
        FamiliesCollection.Add(instance);
        // Caches the new instance under its facade id, so later FirstOrDefaultFamily calls for
        // that id return it without scanning.
        PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, familyDescription.FacadeId,
            instance);
        return instance;
    }

    /// <inheritdoc />
    public ViewPredefinedFamily<TFacade> AddPredefinedFamily<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        // For multiple-family facades there is no presence check, so each call adds one more
        // family of this facade.
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
        return new ViewPredefinedFamily<TFacade>((IPredefinedFamily)AddFamily(familyDescription));
    }

    /// <inheritdoc />
    public bool RemoveFamily(FamilyId familyId)
    {
        // Removal is by data object id, so it affects only the exact family instance, not others
        // sharing its facade id.
        if (FamiliesCollection.Contains(familyId.DataObjectId))
        {
            FamiliesCollection.Remove(familyId.DataObjectId);
            return true;
        }

        return false;
    }

    /// <summary>
    /// True if any facade id registered under the base type T is present; an empty id list gives
    /// false.
    /// </summary>
    public bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade =>
        ConnectionDataAccess.FamilyFacadeSchema.GetFacadeIdsByBaseType(typeof(T)).Any(ContainsFamily);

    /// <inheritdoc />
    public bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade
    {
        // Custom facades resolve to a single description id, which is checked through the same
        // facade-id lookup.
        var id = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescriptionId(typeof(T));
        return ContainsFamily(id);
    }

    /// <inheritdoc />
    public bool ContainsFamilies(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        // Checks presence by facade id, so it reports true even when several families share that
        // id.
        return ContainsFamily(familyDescription.FacadeId);
    }

    /// <inheritdoc />
    public bool ContainsFamilies(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        return ContainsFamily(facadeId);
    }

    /// <inheritdoc />
    public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId);
        // Checks membership by object id directly in the collection, without the facade-id cache.
        return FamiliesCollection.Contains(repositoryObjectId);
    }

    /// <inheritdoc />
    bool IReadOnlyProductView.TryGetPredefinedFamily<TFacade>(
        out ReadOnlyViewPredefinedFamily<TFacade> family)
    {
        // Reuses the writable lookup and relies on a conversion from the writable wrapper to the
        // read-only one.
        if (TryGetPredefinedFamily(out ViewPredefinedFamily<TFacade> viewFamily))
        {
            family = viewFamily;
            return true;
        }

        family = default;
        return false;
    }

    /// <inheritdoc />
    public bool TryGetPredefinedFacade<TFacade>(
        [MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class, ISingleFamilyFacade, IPredefinedFamilyFacade
    {
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
        // Takes the first family with the facade id and asks it for the facade; false when no such
        // family exists or As returns null.
        facade = FirstOrDefaultFamily(familyDescription.FacadeId)?.As<TFacade>();
        return facade != null;
    }

    public IEnumerable<TFacade> GetPredefinedFacades<TFacade>() where TFacade : class, IPredefinedFamilyFacade
    {
        // Each matching read-only family is turned into its facade object through the connection
        // data access.
        return FamiliesForRead.GetReadOnlyPredefinedFamilies<TFacade, TFacade>(x => ConnectionDataAccess.GetFamilyFacade<TFacade>(x));
    }


    /// <summary>
    ///     Возвращает единственное проекционное предопределенное семейство заданного типа или генерирует исключение.
    /// </summary>
    /// <typeparam name="TFacade">Тип фасада.</typeparam>
    /// <exception cref="InvalidOperationException"></exception>
    public TFacade GetPredefinedFacadeOrThrow<TFacade>()
        where TFacade : class, ISingleFamilyFacade, IPredefinedFamilyFacade =>
        GetPredefinedFamilyOrThrow<TFacade>().Facade();

    /// <inheritdoc />
    public bool TryGetCustomFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade) where TFacade : class, ICustomFamilyFacade
    {
        var descr = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescription(typeof(TFacade));
        // Same first-match lookup as for predefined facades, but through the custom family
        // description.
        facade = FirstOrDefaultFamily(descr.FacadeId)?.As<TFacade>();
        return facade != null;
    }

    /// <inheritdoc />
    IReadOnlyFamilyComposition IReadOnlyProductView.AsFamilyComposition()
    {
        // The view itself acts as the family composition; no separate object is created.
        return this;
    }

    /// <inheritdoc />
    IFamilyComposition IProductView.AsFamilyComposition()
    {
        return this;
    }

    /// <inheritdoc />
    IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        // Filters lazily, so the result reflects the collection at the moment it is enumerated.
        return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId);
    }


    public IEnumerable<ViewFamily> GetFamilies(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        // Returns every family with the description's facade id, which may be several for
        // multiple-family descriptions.
        return FamiliesForWrite
            .Where(x => x.FamilyDescription.FacadeId == familyDescription.FacadeId)
            .Select(f => new ViewFamily(f));
    }

    /// <inheritdoc />
    public bool TryGetPredefinedFamily<T>(out ViewPredefinedFamily<T> family)
        where T : class, ISingleFamilyFacade, IPredefinedFamilyFacade
    {
        var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(T));
        // The type pattern also rejects a found family that is not an IPredefinedFamily, which is
        // then reported as not found.
        if (FirstOrDefaultFamily(familyDescription.FacadeId) is IPredefinedFamily instance)
        {
            family = new ViewPredefinedFamily<T>(instance);
            return true;
        }

        family = default;
        return false;
    }

    /// <inheritdoc />
    IEnumerable<ReadOnlyViewPredefinedFamily<T>> IReadOnlyProductView.GetPredefinedFamilies<T>()
    {
        // Read-only counterpart of GetPredefinedFamilies, wrapping each match in
        // ReadOnlyViewPredefinedFamily.
        return FamiliesForRead
            .GetReadOnlyPredefinedFamilies<T, ReadOnlyViewPredefinedFamily<T>>(x => new ReadOnlyViewPredefinedFamily<T>(x));
    }


    /// <summary>
    ///     Возвращает единственное проекционное предопределенное семейство заданного типа или генерирует исключение.
    /// </summary>
    /// <typeparam name="T">Тип фасада.</typeparam>
    /// <returns>Проекционное предопределенное семейство.</returns>
    /// <exception cref="InvalidOperationException"></exception>
    public ViewPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>() where T : class, ISingleFamilyFacade, IPredefinedFamilyFacade
    {
        if (!TryGetPredefinedFamily<T>(out var family))
        {
            // The message names the requested facade type so the missing family can be identified.
            throw new InvalidOperationException($"View family {typeof(T)} missed");
        }

        return family;
    }


    /// <summary>
    ///     Возвращает проекционные предопределенные семейства заданного типа.
    /// </summary>
    /// <typeparam name="T">Тип фасада.</typeparam>
    /// <returns>Проекционные предопределенные семейства.</returns>
    public IEnumerable<ViewPredefinedFamily<T>> GetPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade
    {
        // Includes every predefined family matching T, so multiple-family facades may yield
        // several items.
        return FamiliesForWrite.GetPredefinedFamilies<T, ViewPredefinedFamily<T>>(x => new ViewPredefinedFamily<T>(x));
    }

    /// <inheritdoc />
    IEnumerable<ReadOnlyViewFamily> IReadOnlyProductView.GetFamilies(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        return FamiliesForRead
            .Where(x => x.FamilyDescription.FacadeId == facadeId)
            .Select(f => new ReadOnlyViewFamily(f));
    }

    /// <inheritdoc />
    IReadOnlyFamily? IReadOnlyFamilyComposition.FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        // Uses the cached writable lookup and converts the result to read-only; null stays null.
        return FirstOrDefaultFamily(facadeId)?.AsReadOnly();
    }


    /// <summary>
    ///     Возвращает первое попавшееся семейство с указанным идентификатором фасада.
    /// </summary>
    /// <param name="facadeId">Идентификатор фасада семейства.</param>
    /// <returns>Первое семейство с указанным идентификатором фасада или null.</returns>
    private IFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        // Served from the cache when an entry exists for this facade id.
        if (TryGetCollectionItemFromCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, out var instance))
        {
            return instance;
        }

        // On a miss, takes the first family in collection order with that facade id.
        instance = FamiliesForWrite.FirstOrDefault(instance => instance.FamilyDescription.FacadeId == facadeId);
        // The scan result is cached even when it is null, so the next lookup for this id is served
        // from the cache.
        PutCollectionItemToCache<IFamily, IReadOnlyFamily, FamilyFacadeId>(Data.Families, facadeId, instance);
        return instance;
    }

    private bool CanAddFamilyWithDescription(IFamilyDescription familyDescription)
    {
        // Non-single descriptions are always allowed; single ones only while no family with the
        // facade id is present.
        return (!familyDescription.IsSingleFamily || !ContainsFamily(familyDescription.FacadeId));
    }

    /// <inheritdoc />
    public IReadOnlyProductView AsReadOnly() => this;

    /// <inheritdoc />
    ReadOnlyViewFamily? IReadOnlyProductView.FirstOrDefaultFamily(FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId);
        // Wraps the found family in its read-only form; no match returns default.
        if (FirstOrDefaultFamily(facadeId) is IFamily family)
        {
            return new ReadOnlyViewFamily(family.AsReadOnly());
        }

        return default;
    }

    /// <summary>
    ///     Definition of family presence.
    /// </summary>
    /// <param name="facadeId">The unique identifier of facade type.</param>
    private bool ContainsFamily(FamilyFacadeId facadeId)
    {
        // Goes through FirstOrDefaultFamily, so a presence check also fills the facade-id cache.
        return FirstOrDefaultFamily(facadeId) != null;
    }

    /// <summary>
    /// As with AsFamilyComposition, the read-only composition is this same instance.
    /// </summary>
    IReadOnlyFamilyComposition IFamilyComposition.AsReadOnly() => this;
}
