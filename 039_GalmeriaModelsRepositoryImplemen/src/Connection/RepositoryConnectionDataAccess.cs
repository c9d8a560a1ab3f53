/*
 * Serves one connection's object lookups and object creation. TryGetObject checks the optional
 * cache, then asks the read access whether the id exists, resolves the id's data descriptor (which
 * is cached too) and has the object factory build the instance. The factory receives this access,
 * so the object can resolve further objects through the same connection. Root objects are found
 * through model ids. A new root gets its model created first and is then registered as that
 * model's root. Family facade, owner and property work is delegated to the injected helpers, with
 * this access passed in.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation.FamilyFacades;
using Galmeria.ModelsRepository.Implementation.ObjectsFactory;
using Galmeria.ModelsRepository.Implementation.ObjectsProperties;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation.Connection;

/// <summary>
/// One connection's access to the repository's data provider: objects are made by the object factory
/// from the data type the provider stores for their id and, with caching on, kept for the connection's
/// life. A connection without a write access (a read connection) refuses every change.
/// </summary>
internal sealed class RepositoryConnectionDataAccess : IRepositoryConnectionDataAccess
{
    private readonly IRepositoryDataProvider _dataProvider;
    private readonly IDataProviderReadAccess _readAccess;
    private readonly IDataProviderWriteAccess? _writeAccess;
    /// <summary>
    /// Null when caching is off; every lookup then goes to the data provider and builds a new
    /// object instance.
    /// </summary>
    private readonly RepositoryConnectionDataAccessCache? _cache;
    private readonly IObjectFactory _objectFactory;
    private readonly IPropertyInstanceFactory _propertyInstanceFactory;
    private readonly IConcurrentFamilyFacadesCreator _familyFacadesCreator;
    private readonly IConcurrentPropertyInstanceByAccessorProviderFactory _propertyInstanceByAccessorProviderFactory;
    private readonly IFamilyHelper _familyHelper;

    public RepositoryConnectionDataAccess(
        IRepositoryDataProvider dataProvider,
        IDataProviderWriteAccess? writeAccess,
        bool enableCaching,
        IObjectFactory objectFactory,
        IPropertyInstanceFactory propertyInstanceFactory,
        IConcurrentFamilyFacadesCreator familyFacadesCreator,
        IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceByAccessorProviderFactory,
        IFamilyHelper familyHelper)
    {
        Guard.ThrowIf.Argument.IsNull(dataProvider);
        Guard.ThrowIf.Argument.IsNull(objectFactory);
        Guard.ThrowIf.Argument.IsNull(propertyInstanceFactory);
        Guard.ThrowIf.Argument.IsNull(familyFacadesCreator);
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);
        Guard.ThrowIf.Argument.IsNull(propertyInstanceByAccessorProviderFactory);
        Guard.ThrowIf.Argument.IsNull(familyHelper);

        _dataProvider = dataProvider;
        // The read access is taken once here and reused for the connection's whole life, even when
        // a write access is present.
        _readAccess = dataProvider.GetReadAccess();
        _writeAccess = writeAccess;
        _cache = enableCaching ? new RepositoryConnectionDataAccessCache() : null;
        _objectFactory = objectFactory;
        _propertyInstanceFactory = propertyInstanceFactory;
        _familyFacadesCreator = familyFacadesCreator;
        _propertyInstanceByAccessorProviderFactory = propertyInstanceByAccessorProviderFactory;
        _familyHelper = familyHelper;
        FamilyFacadeSchema = familyFacadeSchema;
        // The token is a record over the project location, so tokens of two connections compare
        // equal when their locations are equal.
        ConnectionToken = new RepositoryConnectionToken(dataProvider.ProjectLocation);
    }

    public IConcurrentFamilyFacadeSchema FamilyFacadeSchema { get; }

    public IConcurrentTypeDefinitionSchema TypeDefinitionSchema => _dataProvider.TypeDefinitionSchema;

    public IRepositoryConnectionToken ConnectionToken { get; }

    public IDataProviderReadAccess ReadAccess() => _readAccess;

    public IDataProviderWriteAccess WriteAccess() => _writeAccess ?? throw new NoAccessToRepositoryException();

    public ITransientModelReadAccess TransientReadAccess() => _dataProvider.TransientModel.GetReadAccess();

    /// <summary>
    /// Unlike WriteAccess(), this does not check _writeAccess, so it also works on a read
    /// connection.
    /// </summary>
    public ITransientModelWriteAccess TransientWriteAccess() => _dataProvider.TransientModel.GetWriteAccess();

    /// <summary>
    /// Throws KeyNotFoundException both when the id is absent and when the object exists but is not
    /// a T.
    /// </summary>
    public T GetObject<T>(InstanceId id) where T : class, IRepositoryObject
        => TryGetObject<T>(id, out var @object)
            ? @object
            : throw new KeyNotFoundException($"There is no object {id} of type {typeof(T)} in the repository");

    public bool TryGetObject<T>(InstanceId id, [MaybeNullWhen(false)] out T @object) where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(id);

        // A cached object of another type returns false without consulting the provider, the same
        // result as a type mismatch on a freshly built object.
        if (_cache is not null && _cache.TryGetObject(id, out var cached))
        {
            @object = cached as T;
            return @object is not null;
        }

        // Checking existence first keeps unknown ids away from the descriptor lookup and the
        // factory.
        if (!_readAccess.IsObject(id))
        {
            @object = null;
            return false;
        }

        var created = _objectFactory.CreateObjectInstance(this, GetObjectDataDescription(id.DataObjectId), id);
        // The instance is cached before the type check, so a later request with a matching T gets
        // this same object.
        _cache?.AddObject(id, created);

        @object = created as T;
        return @object is not null;
    }

    public IDataDescriptor GetObjectDataDescription(RepositoryObjectId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);

        if (_cache is not null && _cache.TryGetDescriptor(id, out var cached))
            return cached;

        // The descriptor is the schema entry for the data type id that the provider stores for
        // this object.
        var descriptor = _dataProvider.DataSchema.GetData(_readAccess.GetDataTypeId(id));
        _cache?.AddDescriptor(id, descriptor);
        return descriptor;
    }

    public IEnumerable<T> GetRootObjects<T>() where T : class, IRepositoryRootObject
    {
        // ToList copies the model ids before the first yield, so the deferred loop runs over a
        // fixed snapshot. Models whose object is not a T are skipped.
        foreach (var rootId in _readAccess.GetModelsIds().ToList())
        {
            if (TryGetObject<T>(new InstanceId(rootId), out var rootObject))
                yield return rootObject;
        }
    }

    public bool TryGetRootObject<T>(ModelId modelId, [MaybeNullWhen(false)] out T rootObject) where T : class, IRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(modelId);

        if (!_readAccess.IsModel(modelId))
        {
            rootObject = null;
            return false;
        }

        // A model that exists but whose root is not a T also returns false, through TryGetObject.
        return TryGetObject(new InstanceId(_readAccess.GetRootModelId(modelId)), out rootObject);
    }

    public T NewObject<T>(ModelId modelId) where T : class, IRepositoryObject
        => _objectFactory.NewObject<T>(this, modelId, null);

    public T NewObjectWithTargetId<T>(RepositoryObjectId targetId) where T : class, IRepositoryObject
        => _objectFactory.NewObjectWithTargetId<T>(this, targetId);

    /// <summary>
    /// On a read connection, WriteAccess() throws before any model is created.
    /// </summary>
    public T NewRootObject<T>() where T : class, IReadWriteRepositoryRootObject
        => NewRootObjectInModel<T>(WriteAccess().CreateModel(), null);

    public T NewRootObject<T>(IReadOnlyRepositoryRootObject sampleRootObject) where T : class, IReadWriteRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(sampleRootObject);

        return NewRootObjectInModel<T>(WriteAccess().CreateModel(), sampleRootObject);
    }

    public T NewRootObjectWithTargetId<T>(RepositoryObjectId targetId) where T : class, IReadWriteRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(targetId);

        // The model is created with the id taken from targetId before the factory builds the
        // object. The object is registered as root only once it exists and has its id.
        WriteAccess().CreateModel(targetId.ModelId);
        var rootObject = _objectFactory.NewObjectWithTargetId<T>(this, targetId);
        WriteAccess().SetRootModelObjectId(targetId.ModelId, rootObject.Id.DataObjectId);
        return rootObject;
    }

    public FamilyFacadeId GetFacadeId(FamilyId familyId) => _familyHelper.GetFamilyFacadeId(familyId, this);

    public bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind)
        => _familyHelper.TryGetFamilyOwnerKind(familyId, this, out familyOwnerKind);

    public bool TryGetFamilyOwner(FamilyId familyId, out OneOfFamilyOwners familyOwner)
        => _familyHelper.TryGetFamilyOwner(familyId, this, out familyOwner);

    public IPropertyInstance CreatePropertyInstance(FamilyId familyId, IPropertyDescription propertyDescription)
        => _propertyInstanceFactory.CreatePropertyInstance(this, familyId, propertyDescription);

    public T GetFamilyFacade<T>(IReadOnlyPredefinedFamily family) where T : class => GetFacade<T>(family);

    public T GetFamilyFacade<T>(IReadOnlyCustomFamily family) where T : class => GetFacade<T>(family);

    public IFamilyFacadePropertiesSetter<TFacade> GetFamilyEditableFacade<TFacade>(IPredefinedFamily instance, ISet<DataFieldId>? editableFields = null,
        bool isTransient = false, bool ignoreLocks = false)
        where TFacade : IPredefinedFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(instance);

        // The setter wraps a provider built for TFacade over the instance. A null editableFields
        // is passed through unchanged.
        return new FamilyFacadePropertiesSetter<TFacade>(_propertyInstanceByAccessorProviderFactory.Create<TFacade>(instance, editableFields), isTransient, ignoreLocks);
    }

    private T GetFacade<T>(IReadOnlyFamily family) where T : class
    {
        Guard.ThrowIf.Argument.IsNull(family);

        // A family with no facade of type T throws InvalidCastException instead of returning null.
        return _familyFacadesCreator.TryCreateFamilyFacade<T>(family, out var facade)
            ? facade
            : throw new InvalidCastException($"The family {family.Id} has no facade of type {typeof(T)}");
    }

    private T NewRootObjectInModel<T>(ModelId modelId, IReadOnlyRepositoryRootObject? sampleRootObject) where T : class, IReadWriteRepositoryRootObject
    {
        var rootObject = _objectFactory.NewObject<T>(this, modelId, sampleRootObject);
        // Registers the new object's data id as the model's root, which TryGetRootObject later
        // reads back through GetRootModelId.
        WriteAccess().SetRootModelObjectId(modelId, rootObject.Id.DataObjectId);
        return rootObject;
    }

    /// <summary>
    /// Objects of two connections to one repository (one data provider location) belong together.
    /// </summary>
    private sealed record RepositoryConnectionToken(IProjectLocation ProjectLocation) : IRepositoryConnectionToken;
}
