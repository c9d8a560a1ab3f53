using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Objects.Implementation;

/// <summary>
/// Base of every repository object: its id, its connection and the typed field descriptors of its
/// data, with the reads and writes of values and references that the derived objects make through
/// those descriptors.
/// <para>
/// An object can be seen in a context (the path of product instances through which it is reached).
/// A reference to an object of the same model is seen in this object's context; a reference to an
/// object of another model (a product placed by an instance, a shared transient family) and the
/// members of a transient collection are seen in this object's own context, that is with this
/// object appended to the path.
/// </para>
/// </summary>
public abstract class RepositoryObject<TObjectData> : IRepositoryObject<TObjectData>, IReadWriteRepositoryObject, IReadOnlyRepositoryObject
    where TObjectData : class, IDataFields, new()
{
    private readonly RepositoryObjectReflection _reflection;

    protected RepositoryObject(in InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<TObjectData> dataDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);

        Id = id;
        ConnectionDataAccess = connectionDataAccess;
        Data = dataDescriptor.Data;
        _reflection = new RepositoryObjectReflection(id, connectionDataAccess, dataDescriptor);
    }

    public InstanceId Id { get; }

    /// <summary>
    /// The field descriptors (shared by all objects of one data type; they hold no values).
    /// </summary>
    protected TObjectData Data { get; }

    protected IRepositoryConnectionDataAccess ConnectionDataAccess { get; }

    public IRepositoryObjectReflection GetObjectReflection() => _reflection;

    IReadOnlyRepositoryObjectReflection IReadOnlyRepositoryObject.GetObjectReflection() => _reflection;

    IReadOnlyRepositoryObject IReadWriteRepositoryObject.AsReadOnly() => this;

    #region Values

    protected T GetValue<T>(DataValueField<T> field) => _reflection.GetValue<T>(field.FieldId);

    protected void SetValue<T>(DataValueField<T> field, T value) => _reflection.SetValue(field.FieldId, value);

    #endregion
    #region References

    protected TReference? GetReferenceObject<TReference, TReadOnlyReference>(DataReferenceField<TReference, TReadOnlyReference> field, InstanceContextId? contextId = null)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => _reflection.GetReferenceObject<TReference>(field.FieldId, contextId);

    protected TReadOnlyReference? GetReadOnlyReferenceObject<TReference, TReadOnlyReference>(DataReferenceField<TReference, TReadOnlyReference> field, InstanceContextId? contextId = null)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => _reflection.GetReadOnlyReferenceObject<TReadOnlyReference>(field.FieldId, contextId);

    /// <summary>
    /// Null clears the reference.
    /// </summary>
    protected void SetReferenceObject<TReference, TReadOnlyReference>(DataReferenceField<TReference, TReadOnlyReference> field, IRepositoryObject? value)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => _reflection.SetReferenceObject(field.FieldId, value);

    /// <summary>
    /// The first object whose collection field holds this object, or null.
    /// </summary>
    protected T? GetFirstOrDefaultBackwardReferences<T>(DataReferenceCollectionFieldId field) where T : class, IRepositoryObject
        => _reflection.GetBackwardReferences<T>(field).FirstOrDefault();

    /// <summary>
    /// The object with the given id seen in this object's own context.
    /// </summary>
    protected T GetObjectInOwnContext<T>(RepositoryObjectId id) where T : class, IRepositoryObject
        => ConnectionDataAccess.GetObject<T>(new InstanceId(id, Id.ToContextId()));

    #endregion
    #region Collections

    protected IEnumerable<TReference> GetCollectionReferences<TReference, TReadOnlyReference>(DataReferenceCollectionField<TReference, TReadOnlyReference> field)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => _reflection.GetCollectionReferences<TReference>(field.FieldId);

    protected IEnumerable<TReference> GetCollectionReferences<TReference, TReadOnlyReference>(TransientReferenceCollectionField<TReference, TReadOnlyReference> field)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => _reflection.GetCollectionReferences<TReference>(field.FieldId);

    protected IEnumerable<TReadOnlyReference> GetCollectionReadOnlyReferences<TReference, TReadOnlyReference>(DataReferenceCollectionField<TReference, TReadOnlyReference> field)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => _reflection.GetReadOnlyCollectionReferences<TReadOnlyReference>(field.FieldId);

    protected IEnumerable<TReadOnlyReference> GetCollectionReadOnlyReferences<TReference, TReadOnlyReference>(TransientReferenceCollectionField<TReference, TReadOnlyReference> field)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => _reflection.GetCollectionReferences<TReadOnlyReference>(field.FieldId);

    protected IReferenceCollection<TReference> GetCollection<TReference, TReadOnlyReference>(DataReferenceCollectionField<TReference, TReadOnlyReference> field)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => new ReferenceCollection<TReference>(_reflection, field.FieldId);

    protected ITransientReferenceCollection<TReference> GetCollection<TReference, TReadOnlyReference>(TransientReferenceCollectionField<TReference, TReadOnlyReference> field)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => new TransientReferenceCollection<TReference>(_reflection, field.FieldId);

    /// <summary>
    /// The first member of a transient collection whose id the predicate accepts (it reads through
    /// the connection, without building the members), seen in this object's own context.
    /// </summary>
    protected T? FirstOrDefaultReference<T>(TransientReferenceCollectionFieldId field, Func<IRepositoryConnectionDataAccess, RepositoryObjectId, bool> predicate)
        where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        foreach (var referenceId in ConnectionDataAccess.TransientReadAccess().GetReferenceIds(Id, field).AsEnumerable())
        {
            if (predicate(ConnectionDataAccess, referenceId))
                return GetObjectInOwnContext<T>(referenceId);
        }

        return null;
    }

    protected bool ContainsReference<T>(TransientReferenceCollectionFieldId field, Func<IRepositoryConnectionDataAccess, RepositoryObjectId, bool> predicate)
        where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        return ConnectionDataAccess.TransientReadAccess().GetReferenceIds(Id, field).AsEnumerable().Any(referenceId => predicate(ConnectionDataAccess, referenceId));
    }

    /// <summary>
    /// The per-key cache of a collection field (kept by the data provider beside the field). A key
    /// cached with null gives true and a null item.
    /// </summary>
    protected bool TryGetCollectionItemFromCache<TReference, TReadOnlyReference, TKey>(DataReferenceCollectionField<TReference, TReadOnlyReference> field, TKey key, out TReference? item)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
        if (!ConnectionDataAccess.ReadAccess().TryGetReferenceIdFromCache(Id.DataObjectId, field.FieldId, key, out var referenceId))
        {
            item = null;
            return false;
        }

        item = _reflection.GetObjectOrNull<TReference>(referenceId);
        return true;
    }

    protected void PutCollectionItemToCache<TReference, TReadOnlyReference, TKey>(DataReferenceCollectionField<TReference, TReadOnlyReference> field, TKey key, TReference? item)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        => ConnectionDataAccess.ReadAccess().PutReferenceIdToCache(Id.DataObjectId, field.FieldId, key, item?.Id.DataObjectId!);

    #endregion
}
