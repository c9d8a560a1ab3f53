/*
 * Turns each field operation on one repository object into a call on its connection's read, write
 * or transient accessors. Persistent fields are keyed by the object's data id, and transient
 * collections by its full instance id. Reference ids that come back from the provider become
 * objects through connection.GetObject, which needs an InstanceId. Ordinary references get the
 * context that ContextOf picks, backward references get this object's context, and transient
 * members get Id.ToContextId(). Each helper that builds several objects copies them into a list at
 * call time. The id, descriptor and connection are fixed in the constructor, and the class holds
 * no other state.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;

namespace Galmeria.ModelsRepository.Objects.Implementation;

/// <summary>
/// The fields of one repository object as the data provider of its connection holds them: values
/// and references are read and written by the object's data id, transient collections by its
/// instance id (context included). Referenced objects are built through the connection in the
/// context that RepositoryObject describes.
/// </summary>
internal sealed class RepositoryObjectReflection : IRepositoryObjectReflection
{
    /// <summary>
    /// All reads and writes go through this connection, and ConnectionToken comes from it too,
    /// which BelongToSameRepositoryConnection compares.
    /// </summary>
    private readonly IRepositoryConnectionDataAccess _connection;

    /// <summary>
    /// Only connection and dataDescriptor are checked for null; id is stored as given.
    /// </summary>
    internal RepositoryObjectReflection(InstanceId id, IRepositoryConnectionDataAccess connection, IDataDescriptor dataDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(connection);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);

        _connection = connection;
        Id = id;
        DataDescriptor = dataDescriptor;
    }

    public InstanceId Id { get; }

    public IDataDescriptor DataDescriptor { get; }

    public IRepositoryConnectionToken ConnectionToken => _connection.ConnectionToken;

    /// <summary>
    /// Values, references and persistent collections are keyed by this id alone, so two instances
    /// with the same data object id but different contexts read and write the same entries.
    /// </summary>
    private RepositoryObjectId DataId => Id.DataObjectId;

    /// <summary>
    /// NotNullWhen lets callers treat the id as non-null after a false result, as GetObjectOrNull
    /// and TryGetDictionaryReference do.
    /// </summary>
    private static bool IsNullOrEmpty([NotNullWhen(false)] RepositoryObjectId? id) => id is null || id.Equals(RepositoryObjectId.Empty);

    /// <summary>
    /// The context in which a referenced object is seen (see RepositoryObject).
    /// </summary>
    private InstanceContextId ContextOf(RepositoryObjectId referencedId) =>
        referencedId.ModelId.Equals(DataId.ModelId) ? Id.ContextId : Id.ToContextId();

    /// <summary>
    /// A null or empty id returns null without asking the connection; a given contextId replaces
    /// the one ContextOf would pick.
    /// </summary>
    internal T? GetObjectOrNull<T>(RepositoryObjectId? referencedId, InstanceContextId? contextId = null) where T : class, IRepositoryObject
    {
        if (IsNullOrEmpty(referencedId))
            return null;

        // Example: this object is in model M with context C; a referenced id from M is built with
        // context C, while an id from another model is built with Id.ToContextId(), the context
        // formed from this object's own instance id.
        return _connection.GetObject<T>(new InstanceId(referencedId, contextId ?? ContextOf(referencedId)));
    }

    /// <summary>
    /// ToList calls GetObject for every id once, now, so later enumerations of the result do not
    /// call the connection again or see later edits of the field.
    /// </summary>
    private IEnumerable<T> GetObjects<T>(IEnumerable<RepositoryObjectId> ids) where T : class, IRepositoryObject =>
        ids.Select(id => _connection.GetObject<T>(new InstanceId(id, ContextOf(id)))).ToList();

    /// <summary>
    /// Unlike GetObjects, the model of each id is not looked at: every member is placed inside this
    /// object, as transient collection members are seen.
    /// </summary>
    private IEnumerable<T> GetObjectsInOwnContext<T>(IEnumerable<RepositoryObjectId> ids) where T : class, IRepositoryObject =>
        ids.Select(id => _connection.GetObject<T>(new InstanceId(id, Id.ToContextId()))).ToList();

    /// <summary>
    /// The objects that refer to this one hold it, so they are seen in this object's context, also from another
    /// model, and not inside this object as the objects it refers to are.
    /// </summary>
    private IEnumerable<T> GetObjectsInThisContext<T>(IEnumerable<RepositoryObjectId> ids) where T : class, IRepositoryObject =>
        ids.Select(id => _connection.GetObject<T>(new InstanceId(id, Id.ContextId))).ToList();

    #region Values and instance values

    public TValue GetValue<TValue>(DataValueFieldId field) => _connection.ReadAccess().GetValue<TValue>(DataId, field);

    public void SetValue<TValue>(DataValueFieldId field, TValue value) => _connection.WriteAccess().SetValue(DataId, field, value);

    /// <summary>
    /// Only DataId is passed; which context counts as current is left to the read access.
    /// </summary>
    public ReadOnlyDictionary<InstanceFieldId, IDataField> GetCurrentContextInstanceValues() => _connection.ReadAccess().GetCurrentContextInstanceValues(DataId);

    public ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields() => _connection.ReadAccess().GetCurrentContextOpenedFields(DataId);

    /// <summary>
    /// No id of this object is passed, so which object is written depends on the InstanceFieldId
    /// alone.
    /// </summary>
    public void SetInstanceValue<T>(InstanceFieldId fieldId, T value) => _connection.WriteAccess().SetInstanceValue(fieldId, value);

    /// <summary>
    /// Same call as SetInstanceValue, but made on the transient write access instead of the write
    /// access.
    /// </summary>
    public void SetTransientInstanceValue<T>(InstanceFieldId fieldId, T value) => _connection.TransientWriteAccess().SetInstanceValue(fieldId, value);

    public void ClearInstanceValue(InstanceFieldId fieldId) => _connection.WriteAccess().ClearInstanceValue(fieldId);

    public void SetInstanceValueOpened(InstanceFieldId fieldId, bool isOpened) => _connection.WriteAccess().SetInstanceValueOpened(fieldId, isOpened);

    #endregion
    #region Objects and roots

    /// <summary>
    /// Made in this object's model and returned as the connection gives it, without this object's
    /// context.
    /// </summary>
    public T NewObject<T>() where T : class, IRepositoryObject => _connection.NewObject<T>(DataId.ModelId);

    public T NewObject<T>(IReadOnlyRepositoryObject cloneFrom) where T : class, IReadWriteRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(cloneFrom);

        // The data type comes from the source's descriptor, so the copy keeps the source's type
        // even when T is a wider interface; it is made in this object's model, which may differ
        // from the source's.
        var dataTypeId = cloneFrom.GetObjectReflection().DataDescriptor.DataTypeId;
        var id = _connection.WriteAccess().NewInstance(DataId.ModelId, dataTypeId, cloneFrom.Id.DataObjectId);

        // Built with the one-argument InstanceId, so the copy is not placed in this object's
        // context.
        return _connection.GetObject<T>(new InstanceId(id));
    }

    public bool TryGetObject(RepositoryObjectId objectId, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject repositoryObject)
    {
        // Only the id is checked; its context is chosen by ContextOf as for any reference.
        Guard.ThrowIf.Argument.IsNull(objectId);

        return _connection.TryGetObject(new InstanceId(objectId, ContextOf(objectId)), out repositoryObject);
    }

    /// <summary>
    /// No model id is passed, so the roots are not limited to this object's model, unlike
    /// GetRootObject&lt;T&gt;.
    /// </summary>
    public IEnumerable<TRoot> GetRootObjects<TRoot>() where TRoot : class, IRepositoryRootObject => _connection.GetRootObjects<TRoot>();

    public T GetRootObject<T>() where T : class, IRepositoryRootObject
    {
        // Looks only in this object's model and throws InvalidOperationException when that model
        // has no root object of type T.
        if (!_connection.TryGetRootObject<T>(DataId.ModelId, out var rootObject))
            throw new InvalidOperationException($"The model of {DataId} has no root object of type {typeof(T).Name}");

        return rootObject;
    }

    public IReadOnlyRepositoryRootObject GetRootObject() => GetRootObject<IReadOnlyRepositoryRootObject>();

    public bool BelongToSameRepositoryConnection(IReadOnlyRepositoryObjectReflection otherObject)
    {
        Guard.ThrowIf.Argument.IsNull(otherObject);

        // The static Equals gives true for two null tokens and false when only one is null,
        // without throwing.
        return Equals(ConnectionToken, otherObject.ConnectionToken);
    }

    #endregion
    #region References

    /// <summary>
    /// An unset, null or empty reference gives null; contextId, when given, replaces ContextOf's
    /// choice.
    /// </summary>
    public T? GetReferenceObject<T>(DataReferenceFieldId field, InstanceContextId? contextId = null) where T : class, IRepositoryObject =>
        GetObjectOrNull<T>(_connection.ReadAccess().GetReferenceId(DataId, field), contextId);

    public T? GetReadOnlyReferenceObject<T>(DataReferenceFieldId field, InstanceContextId? contextId = null) where T : class, IReadOnlyRepositoryObject =>
        GetReferenceObject<T>(field, contextId);

    /// <summary>
    /// Only the data id is stored, so the context the argument was seen in is not kept; a null
    /// object passes a null id on to SetReferenceId.
    /// </summary>
    public void SetReferenceObject<T>(DataReferenceFieldId field, T referencedObject) where T : class, IRepositoryObject =>
        _connection.WriteAccess().SetReferenceId(DataId, field, referencedObject?.Id.DataObjectId!);

    /// <summary>
    /// Reads the ids of objects whose single reference field points to this one.
    /// </summary>
    public IEnumerable<T> GetBackwardReferences<T>(DataReferenceFieldId field) where T : class, IRepositoryObject =>
        GetObjectsInThisContext<T>(_connection.ReadAccess().GetBackwardReferenceIds(DataId, field).AsEnumerable());

    /// <summary>
    /// Same as above for objects that hold this one in a reference collection field.
    /// </summary>
    public IEnumerable<T> GetBackwardReferences<T>(DataReferenceCollectionFieldId field) where T : class, IRepositoryObject =>
        GetObjectsInThisContext<T>(_connection.ReadAccess().GetBackwardReferenceIds(DataId, field).AsEnumerable());

    public IEnumerable<T> GetReadOnlyBackwardReferences<T>(DataReferenceFieldId field) where T : class, IReadOnlyRepositoryObject =>
        GetBackwardReferences<T>(field);

    public IEnumerable<T> GetReadOnlyBackwardReferences<T>(DataReferenceCollectionFieldId field) where T : class, IReadOnlyRepositoryObject =>
        GetBackwardReferences<T>(field);

    #endregion
    #region Reference collections

    /// <summary>
    /// Each member gets its context from ContextOf, so members from this model share this object's
    /// context and members from other models are placed inside it.
    /// </summary>
    public IEnumerable<T> GetCollectionReferences<T>(DataReferenceCollectionFieldId field) where T : class, IRepositoryObject =>
        GetObjects<T>(_connection.ReadAccess().GetReferenceIds(DataId, field).AsEnumerable());

    public IEnumerable<T> GetReadOnlyCollectionReferences<T>(DataReferenceCollectionFieldId field) where T : class, IReadOnlyRepositoryObject =>
        GetCollectionReferences<T>(field);

    public bool ContainsInReferenceCollection<T>(DataReferenceCollectionFieldId field, T itemObject) where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(itemObject);

        // Membership is tested by data object id only, so an instance of the same data object seen
        // in another context counts as contained.
        return ContainsInReferenceCollection(field, itemObject.Id.DataObjectId);
    }

    public bool ContainsInReferenceCollection(DataReferenceCollectionFieldId field, RepositoryObjectId repositoryObjectId) =>
        _connection.ReadAccess().ContainsInReferencesIds(DataId, field, repositoryObjectId);

    /// <summary>
    /// The count comes from the provider without building any objects.
    /// </summary>
    public int LengthOfReferenceCollection(DataReferenceCollectionFieldId field) => _connection.ReadAccess().GetReferencesCount(DataId, field);

    public void AddToReferenceCollection<T>(DataReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(referenceObject);

        // Only the data id goes into the collection; the context of referenceObject is not kept.
        _connection.WriteAccess().AddReferenceIdToCollectionField(DataId, field, referenceObject.Id.DataObjectId);
    }

    public void RemoveFromReferenceCollection<T>(DataReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(referenceObject);

        RemoveFromReferenceCollection(field, referenceObject.Id.DataObjectId);
    }

    /// <summary>
    /// Returns nothing, unlike the transient overload, which passes back the write access's result.
    /// </summary>
    public void RemoveFromReferenceCollection(DataReferenceCollectionFieldId field, RepositoryObjectId referenceObjectId) =>
        _connection.WriteAccess().RemoveReferenceIdFromCollectionField(DataId, field, referenceObjectId);

    /// <summary>
    /// The new object is made in this object's model and added to the collection.
    /// </summary>
    public T NewObjectAtCollection<T>(DataReferenceCollectionFieldId ownerField) where T : class, IRepositoryObject
    {
        // The object is created first so that its id exists when it is added to the collection.
        var newObject = _connection.NewObject<T>(DataId.ModelId);
        var newId = newObject.Id.DataObjectId;

        _connection.WriteAccess().AddReferenceIdToCollectionField(DataId, ownerField, newId);

        // With an empty context the connection's object is returned as is; otherwise it is fetched
        // again with ContextOf, which for this same model gives Id.ContextId, so the caller gets
        // it as GetCollectionReferences would show it.
        return Id.ContextId.IsEmpty() ? newObject : _connection.GetObject<T>(new InstanceId(newId, ContextOf(newId)));
    }

    #endregion
    #region Transient reference collections

    /// <summary>
    /// Keyed by the full Id, so each instance of this data object in its own context has its own
    /// transient collection.
    /// </summary>
    public IEnumerable<T> GetCollectionReferences<T>(TransientReferenceCollectionFieldId field) where T : class, IRepositoryObject =>
        GetObjectsInOwnContext<T>(_connection.TransientReadAccess().GetReferenceIds(Id, field).AsEnumerable());

    /// <summary>
    /// The collection is found by the full Id; the member is matched by its data object id.
    /// </summary>
    public bool ContainsInReferenceCollection(TransientReferenceCollectionFieldId field, RepositoryObjectId repositoryObjectId) =>
        _connection.TransientReadAccess().ContainsInReferencesIds(Id, field, repositoryObjectId);

    public int LengthOfReferenceCollection(TransientReferenceCollectionFieldId field) => _connection.TransientReadAccess().GetReferencesCount(Id, field);

    /// <summary>
    /// Returns the added object as the members of the collection are seen: in this object's own
    /// context.
    /// </summary>
    public T AddToReferenceCollection<T>(TransientReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(referenceObject);

        var referencedId = referenceObject.Id.DataObjectId;
        // Adding the same object through two instances of this data object with different contexts
        // puts it in two separate collections.
        _connection.TransientWriteAccess().AddReferenceIdToCollectionField(Id, field, referencedId);

        return _connection.GetObject<T>(new InstanceId(referencedId, Id.ToContextId()));
    }

    public bool RemoveFromReferenceCollection<T>(TransientReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(referenceObject);

        return RemoveFromReferenceCollection(field, referenceObject.Id.DataObjectId);
    }

    /// <summary>
    /// Returns the transient write access's result unchanged.
    /// </summary>
    public bool RemoveFromReferenceCollection(TransientReferenceCollectionFieldId field, RepositoryObjectId referencedId) =>
        _connection.TransientWriteAccess().RemoveReferenceIdFromCollectionField(Id, field, referencedId);

    /// <summary>
    /// Clears only the collection of this Id; other instances of the same data object keep theirs.
    /// </summary>
    public void ClearReferenceCollection(TransientReferenceCollectionFieldId field) => _connection.TransientWriteAccess().ClearReferenceCollectionField(Id, field);

    #endregion
    #region Reference dictionaries

    /// <summary>
    /// Each value is built with ContextOf, and the pairs are copied into a list at call time, with
    /// keys passed through as read as TKey.
    /// </summary>
    public IEnumerable<KeyValuePair<TKey, TValue>> GetDictionaryReferences<TKey, TValue>(DataReferenceDictionaryFieldId field) where TValue : class, IRepositoryObject =>
        _connection.ReadAccess().GetReferenceDictionaryIds<TKey>(DataId, field)
                   .Select(pair => new KeyValuePair<TKey, TValue>(pair.Key, _connection.GetObject<TValue>(new InstanceId(pair.Value, ContextOf(pair.Value)))))
                   .ToList();

    public IEnumerable<KeyValuePair<TKey, TValue>> GetReadOnlyDictionaryReferences<TKey, TValue>(DataReferenceDictionaryFieldId field) where TValue : class, IReadOnlyRepositoryObject =>
        GetDictionaryReferences<TKey, TValue>(field);

    /// <summary>
    /// Reads only the referenced ids, not the keys, and builds them through GetObjects with the
    /// same contexts as GetDictionaryReferences.
    /// </summary>
    public IEnumerable<TValue> GetReadOnlyDictionaryReferenceValues<TValue>(DataReferenceDictionaryFieldId field) where TValue : class, IReadOnlyRepositoryObject =>
        GetObjects<TValue>(_connection.ReadAccess().GetReferenceIdsFromDictionary(DataId, field));

    public int GetDictionaryReferencesCount(DataReferenceDictionaryFieldId field) => _connection.ReadAccess().GetReferenceDictionaryIdsCount(DataId, field);

    public bool TryGetDictionaryReference<TKey, TValue>(DataReferenceDictionaryFieldId field, TKey key, [MaybeNullWhen(false)] out TValue value) where TValue : class, IRepositoryObject
    {
        // A missing key and a stored null or empty id both give false with value null, so the
        // caller cannot tell them apart.
        if (!_connection.ReadAccess().TryGetDictionaryReferenceId(DataId, field, key, out var referencedId) || IsNullOrEmpty(referencedId))
        {
            value = null;
            return false;
        }

        value = _connection.GetObject<TValue>(new InstanceId(referencedId, ContextOf(referencedId)));
        return true;
    }

    public void SetToReferenceDictionary<TKey, TValue>(DataReferenceDictionaryFieldId dictionaryFieldId, TKey key, TValue item) where TValue : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Stores only the data id of item under key; the context the item was seen in is not kept.
        _connection.WriteAccess().SetReferenceIdToDictionaryField(DataId, dictionaryFieldId, key, item.Id.DataObjectId);
    }

    /// <summary>
    /// Removes by key alone, so no referenced object is needed.
    /// </summary>
    public void RemoveFromReferenceDictionary<TKey>(DataReferenceDictionaryFieldId dictionaryFieldId, TKey key) =>
        _connection.WriteAccess().RemoveReferenceIdFromDictionaryField(DataId, dictionaryFieldId, key);

    #endregion
}
