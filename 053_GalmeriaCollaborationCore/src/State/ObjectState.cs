/*
 * Holds the in-memory state of one repository object: value fields, forward references (single,
 * collection and keyed dictionary), backward references recorded by other objects, per-instance
 * override values with their opened flags, and per-collection lookup caches. The constructor
 * pre-creates the value fields and forward reference stores from the data descriptor, so later
 * calls naming a field the descriptor lacks throw instead of adding it. The mutators, mostly
 * explicit IObjectStateInternal members, each return a StateChangeRevert whose delegate undoes
 * that single change; several return null when the call changed nothing. Each revert captures the
 * value seen at call time, so reverting several changes to one field restores correctly only when
 * they run newest first. Forward collection changes and their reverts clear that collection's
 * cache, and only the cache map is a ConcurrentDictionary; the other stores are plain collections.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Guard;
using Galmeria.Common.Logging;
using System.Collections.Concurrent;

namespace Galmeria.Collaboration.Core.State
{
    public sealed class ObjectState : IObjectStateInternal, IObjectState
    {
        /// <summary>
        /// Besides sizing the stores in the constructor, the descriptor supplies DataTypeId for the
        /// property below and for every "Unknown field" error message.
        /// </summary>
        private readonly IDataDescriptor _dataDescriptor;
        private readonly IFieldFactory _fieldFactory;

        /// <summary>
        /// Holds one factory-made field per descriptor value field. Nothing is added after
        /// construction, so GetDataField throws ArgumentException for any other id.
        /// </summary>
        private readonly Dictionary<DataValueFieldId, IDataField> _fields;
        /// <summary>
        /// Each entry is made by the factory from the field's KeyType. GetReferenceDictionary casts
        /// it to Dictionary&lt;TKey, RepositoryObjectId&gt;, so reads and writes must use the same
        /// TKey the factory chose or the cast throws InvalidCastException.
        /// </summary>
        private readonly Dictionary<DataReferenceDictionaryFieldId, IDictionary> _dictionaryReferences;
        private readonly Dictionary<DataReferenceCollectionFieldId, HashSet<RepositoryObjectId>> _forwardCollectionReferences;
        /// <summary>
        /// Filled lazily by PutReferenceIdToCache with one ConcurrentDictionary&lt;TKey,
        /// RepositoryObjectId&gt; per collection field; the TKey of the first put fixes the type
        /// for that field, and later calls with another TKey throw InvalidOperationException.
        /// </summary>
        private readonly ConcurrentDictionary<DataReferenceCollectionFieldId, IDictionary> _collectionCaches;
        /// <summary>
        /// Ownership and plain reference fields share this map; every key starts with a null value,
        /// which GetReferenceId returns until SetForwardReference stores an id.
        /// </summary>
        private readonly Dictionary<DataReferenceFieldId, RepositoryObjectId> _forwardReferences;
        /// <summary>
        /// Backward sets are created on the first add for a field and are not removed when emptied,
        /// so a field absent here has never received a backward reference.
        /// </summary>
        private readonly Dictionary<DataReferenceFieldId, HashSet<RepositoryObjectId>> _backwardReferences = new Dictionary<DataReferenceFieldId, HashSet<RepositoryObjectId>>();
        private readonly Dictionary<DataReferenceCollectionFieldId, HashSet<RepositoryObjectId>> _backwardCollectionReferences = new Dictionary<DataReferenceCollectionFieldId, HashSet<RepositoryObjectId>>();
        /// <summary>
        /// Keys match through InstanceFieldIdWithoutTopObjectComparer rather than InstanceFieldId's
        /// own equality; _openedFields uses the same comparer so overrides and opened flags match
        /// the same ids.
        /// </summary>
        private readonly Dictionary<InstanceFieldId, IDataField> _instanceFields = new Dictionary<InstanceFieldId, IDataField>(new InstanceFieldIdWithoutTopObjectComparer());
        private readonly HashSet<InstanceFieldId> _openedFields = new HashSet<InstanceFieldId>(new InstanceFieldIdWithoutTopObjectComparer());

        public ObjectState(RepositoryObjectId id, IDataDescriptor dataDescriptor, IFieldFactory fieldFactory)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(fieldFactory, nameof(fieldFactory));
            Guard.ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));

            Id = id;
            _dataDescriptor = dataDescriptor;
            _fieldFactory = fieldFactory;

            _fields = new Dictionary<DataValueFieldId, IDataField>(dataDescriptor.ValueFields.Count);
            _forwardCollectionReferences = new Dictionary<DataReferenceCollectionFieldId, HashSet<RepositoryObjectId>>(dataDescriptor.ReferenceCollectionFields.Count);
            _collectionCaches = new ConcurrentDictionary<DataReferenceCollectionFieldId, IDictionary>();
            // Capacity is the ownership count plus the reference count because both kinds are
            // stored together; if the two lists share a FieldId, the Add calls below throw
            // ArgumentException.
            _forwardReferences = new Dictionary<DataReferenceFieldId, RepositoryObjectId>(dataDescriptor.OwnershipFields.Count + dataDescriptor.ReferenceFields.Count);
            _dictionaryReferences = new Dictionary<DataReferenceDictionaryFieldId, IDictionary>(dataDescriptor.ReferenceDictionaryFields.Count);

            foreach (IDataReferenceFieldDescriptor fieldDescriptor in dataDescriptor.OwnershipFields)
                _forwardReferences.Add(fieldDescriptor.FieldId, null);
            foreach (IDataReferenceFieldDescriptor fieldDescriptor in dataDescriptor.ReferenceFields)
                _forwardReferences.Add(fieldDescriptor.FieldId, null);
            foreach (IDataReferenceCollectionFieldDescriptor fieldDescriptor in dataDescriptor.ReferenceCollectionFields)
                _forwardCollectionReferences.Add(fieldDescriptor.FieldId, new HashSet<RepositoryObjectId>());
            foreach (IDataReferenceDictionaryFieldDescriptor fieldDescriptor in dataDescriptor.ReferenceDictionaryFields)
            {
                IDictionary dictionary = _fieldFactory.CreateReferenceDictionary(fieldDescriptor.KeyType);
                _dictionaryReferences.Add(fieldDescriptor.FieldId, dictionary);
            }
            foreach (IDataValueFieldDescriptor fieldDescriptor in dataDescriptor.ValueFields)
                _fields.Add(fieldDescriptor.FieldId, _fieldFactory.CreateField(fieldDescriptor.FieldType));
        }

        public RepositoryObjectId Id { get; }

        public DataTypeId DataTypeId => _dataDescriptor.DataTypeId;

        /// <summary>
        /// Has three cases. No override yet: a new field is made from the value, oldValue is null,
        /// and the revert removes the entry. Existing field typed as T: its value is changed in
        /// place. Existing field of another type: it is swapped for a new field. For example, an
        /// int override set again with an int keeps the same field object, while setting a string
        /// replaces it.
        /// </summary>
        StateChangeRevert IObjectStateInternal.SetOverridableValue<T>(InstanceFieldId fieldId, T value, out object oldValue)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            if (!_instanceFields.TryGetValue(fieldId, out IDataField oldField))
            {
                IDataField newField = _fieldFactory.CreateField(value);
                _instanceFields.Add(fieldId, newField);
                oldValue = null;
                return new StateChangeRevert(() => _instanceFields.Remove(fieldId));
            }

            oldValue = oldField.GetValue();
            // Changing the existing field in place means the revert must restore the old typed
            // value rather than swap objects.
            if (oldField is IDataField<T> typedDataField)
            {
                T oldValueLocal = typedDataField.GetTypedValue();
                typedDataField.SetValue(value);
                return new StateChangeRevert(() => typedDataField.SetValue(oldValueLocal));
            }

            // The stored field cannot hold a T, so a new field replaces it, and the revert puts
            // the original field object back under the same id.
            IDataField field = _fieldFactory.CreateField(value);
            _instanceFields[fieldId] = field;
            return new StateChangeRevert(() => _instanceFields[fieldId] = oldField);
        }

        /// <summary>
        /// Returns null when the flag already has the requested state, e.g. opening an already
        /// opened field, so callers get a revert only for a real change.
        /// </summary>
        StateChangeRevert IObjectStateInternal.TrySetOverridableFieldOpened(InstanceFieldId fieldId, bool isOpened)
        {
            if (isOpened)
            {
                if (!_openedFields.Add(fieldId))
                    return null;

                return new StateChangeRevert(() => _openedFields.Remove(fieldId));
            }

            if (!_openedFields.Remove(fieldId))
                return null;

            return new StateChangeRevert(() => _openedFields.Add(fieldId));
        }

        /// <summary>
        /// GetDataField throws ArgumentException for an unknown field and InvalidCastException when
        /// T does not match the type the factory gave that field.
        /// </summary>
        StateChangeRevert IObjectStateInternal.SetValue<T>(DataValueFieldId fieldName, T value, out T oldValue)
        {
            Guard.ThrowIf.Argument.IsNull(fieldName, nameof(fieldName));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            IDataField<T> dataField = GetDataField<T>(fieldName);
            oldValue = dataField.GetTypedValue();
            dataField.SetValue(value);

            // An out parameter cannot be captured by a lambda, so the old value is copied into a
            // local for the revert.
            T oldValueLocal = oldValue;
            return new StateChangeRevert(() => dataField.SetValue(oldValueLocal));
        }

        public ReadOnlyDictionary<InstanceFieldId, IDataField> GetInstanceValues()
        {
            return _instanceFields;
        }

        public ReadOnlySet<InstanceFieldId> GetOpenedFields()
        {
            return _openedFields;
        }

        /// <summary>
        /// The cast throws when the stored field is not readable as T; because SetOverridableValue
        /// can swap the field's type, T must match the type of the last value set.
        /// </summary>
        public bool TryGetOverrideValue<T>(InstanceFieldId fieldId, [MaybeNullWhen(false)]out T value)
        {
            if (!_instanceFields.TryGetValue(fieldId, out var field))
            {
                value = default;
                return false;
            }
            value = ((IReadableDataField<T>)field).GetTypedValue();
            return true;
        }

        public bool IsOverrideFieldOpened(InstanceFieldId fieldId)
        {
            return _openedFields.Contains(fieldId);
        }

        public T GetValue<T>(DataValueFieldId fieldName)
        {
            Guard.ThrowIf.Argument.IsNull(fieldName, nameof(fieldName));

            return GetDataField<T>(fieldName).GetTypedValue();
        }

        /// <summary>
        /// Uses the indexer, so an unknown field throws KeyNotFoundException rather than
        /// ArgumentException; a known but unset field yields null.
        /// </summary>
        public RepositoryObjectId GetReferenceId(DataReferenceFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            return _forwardReferences[fieldId];
        }

        /// <summary>
        /// Unlike the Try members this never returns null: a missing field set or a missing id both
        /// throw InvalidOperationException.
        /// </summary>
        StateChangeRevert IObjectStateInternal.RemoveBackwardReferenceId(DataReferenceFieldId fieldId, RepositoryObjectId referenceId)
        {
            Guard.ThrowIf.Argument.IsNull(referenceId, nameof(referenceId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            if (!_backwardReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> backwardReferenceCollection))
                throw new InvalidOperationException($"Can't delete absent reference {referenceId} in instance {Id}");

            return RemoveBackwardReferenceId(backwardReferenceCollection, referenceId);
        }

        /// <summary>
        /// For a new key, oldReferencedId is null and the revert removes the key; for an existing
        /// key, the previous id is returned and the revert writes it back.
        /// </summary>
        StateChangeRevert IObjectStateInternal.SetReferenceIdToDictionary<TKey>(DataReferenceDictionaryFieldId fieldId, TKey key, RepositoryObjectId referencedId, out RepositoryObjectId oldReferencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            Dictionary<TKey, RepositoryObjectId> dictionary = GetReferenceDictionary<TKey>(fieldId);
            if (!dictionary.TryGetValue(key, out RepositoryObjectId oldId))
            {
                dictionary.Add(key, referencedId);
                oldReferencedId = null;
                return new StateChangeRevert(() => dictionary.Remove(key));
            }

            oldReferencedId = oldId;
            dictionary[key] = referencedId;
            RepositoryObjectId localOldId = oldReferencedId;
            return new StateChangeRevert(() => dictionary[key] = localOldId);
        }

        /// <summary>
        /// When the key is absent, oldReferencedId is RepositoryObjectId.Empty rather than null and
        /// no revert is returned.
        /// </summary>
        StateChangeRevert IObjectStateInternal.TryRemoveReferenceIdFromDictionary<TKey>(DataReferenceDictionaryFieldId fieldId, TKey key, out RepositoryObjectId oldReferencedId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));

            Dictionary<TKey, RepositoryObjectId> dictionary = GetReferenceDictionary<TKey>(fieldId);
            if (!dictionary.TryGetValue(key, out RepositoryObjectId localOldId))
            {
                oldReferencedId = RepositoryObjectId.Empty;
                return null;
            }

            dictionary.Remove(key);
            oldReferencedId = localOldId;
            // The revert re-adds with Add, so it throws if the same key has been stored again
            // before the revert runs.
            return new StateChangeRevert(() => dictionary.Add(key, localOldId));
        }

        StateChangeRevert IObjectStateInternal.RemoveBackwardReferenceId(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referenceId)
        {
            Guard.ThrowIf.Argument.IsNull(referenceId, nameof(referenceId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            if (!_backwardCollectionReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> backwardReferenceSet))
                throw new InvalidOperationException($"Can't delete absent reference {referenceId} in instance {Id}");

            return RemoveBackwardReferenceId(backwardReferenceSet, referenceId);
        }

        /// <summary>
        /// Shared by both RemoveBackwardReferenceId overloads once they have found the field's set;
        /// the revert re-adds the id to that same set instance.
        /// </summary>
        private StateChangeRevert RemoveBackwardReferenceId(HashSet<RepositoryObjectId> objectIds, RepositoryObjectId referenceId)
        {
            if (!objectIds.Remove(referenceId))
                throw new InvalidOperationException($"Can't delete absent reference {referenceId} in instance {Id}");

            return new StateChangeRevert(() => objectIds.Add(referenceId));
        }

        /// <summary>
        /// Without an override, oldValue is the boxed false and the result is null; otherwise the
        /// entry is removed and the revert re-adds the same field object.
        /// </summary>
        StateChangeRevert IObjectStateInternal.TryClearOverridableValue(InstanceFieldId fieldId, out object oldValue)
        {
            if (!_instanceFields.TryGetValue(fieldId, out IDataField dataField))
            {
                oldValue = false;
                return null;
            }
            _instanceFields.Remove(fieldId);
            oldValue = dataField.GetValue();
            return new StateChangeRevert(() => _instanceFields.Add(fieldId, dataField));
        }

        /// <summary>
        /// Returns null when the id was not in the collection, and then the cache is left
        /// untouched.
        /// </summary>
        StateChangeRevert IObjectStateInternal.TryRemoveReferenceIdFromCollection(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            HashSet<RepositoryObjectId> references = GetForwardCollectionReferences(fieldId);
            if (!references.Remove(referencedId))
                return null;

            // The cache maps keys to ids from this collection, so any membership change empties
            // it, and the revert empties it again after restoring the id.
            ClearCacheForCollection(fieldId);
            return new StateChangeRevert(() =>
            {
                references.Add(referencedId);
                ClearCacheForCollection(fieldId);
            });
        }

        /// <summary>
        /// Lazily creates the field's backward set. A duplicate id throws
        /// InvalidOperationException, unlike the DataReferenceFieldId overload, which returns null.
        /// </summary>
        StateChangeRevert IObjectStateInternal.AddBackwardReferenceId(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            if (!_backwardCollectionReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> ids))
            {
                ids = new HashSet<RepositoryObjectId>();
                _backwardCollectionReferences.Add(fieldId, ids);
            }

            if (!ids.Add(referencedId))
                throw new InvalidOperationException($"Can't add reference {referencedId} from field {fieldId} in object {Id}, reference already exists");

            return new StateChangeRevert(() => ids.Remove(referencedId));
        }

        /// <summary>
        /// Lazily creates the field's backward set; a duplicate id is not an error here and gives a
        /// null revert.
        /// </summary>
        StateChangeRevert IObjectStateInternal.AddBackwardReferenceId(DataReferenceFieldId fieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            if (!_backwardReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> backwardReferencesList))
            {
                backwardReferencesList = new HashSet<RepositoryObjectId>();
                _backwardReferences.Add(fieldId, backwardReferencesList);
            }

            if (!backwardReferencesList.Add(referencedId))
                return null;

            return new StateChangeRevert(() => backwardReferencesList.Remove(referencedId));
        }

        /// <summary>
        /// A field with no recorded backward references gives the shared empty ConstantSet, not a
        /// new set.
        /// </summary>
        public ReadOnlySet<RepositoryObjectId> GetBackwardReferences(DataReferenceCollectionFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            if (!_backwardCollectionReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> value))
                return ConstantSet<RepositoryObjectId>.Empty;

            return value;
        }

        public ReadOnlySet<RepositoryObjectId> GetBackwardReferences(DataReferenceFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            if (!_backwardReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> value))
                return ConstantSet<RepositoryObjectId>.Empty;

            return value;
        }

        public ReadOnlyDictionary<TKey, RepositoryObjectId> GetDictionaryReferences<TKey>(DataReferenceDictionaryFieldId field)
        {
            Guard.ThrowIf.Argument.IsNull(field, nameof(field));

            return GetReferenceDictionary<TKey>(field);
        }

        /// <summary>
        /// Casting the untyped Values collection needs no TKey, so callers that do not know the key
        /// type can still list the referenced ids; unknown fields throw ArgumentException.
        /// </summary>
        public IEnumerable<RepositoryObjectId> GetDictionaryReferenceValues(DataReferenceDictionaryFieldId field)
        {
            Guard.ThrowIf.Argument.IsNull(field, nameof(field));

            if (!_dictionaryReferences.TryGetValue(field, out IDictionary dictionary))
                throw new ArgumentException($"Unknown field {field} in {_dataDescriptor.DataTypeId}");

            return (IEnumerable<RepositoryObjectId>)dictionary.Values;
        }

        /// <summary>
        /// A missing key yields RepositoryObjectId.Empty in value, not null, together with false.
        /// </summary>
        public bool TryGetDictionaryReference<TKey>(DataReferenceDictionaryFieldId field, TKey key, out RepositoryObjectId value)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Guard.ThrowIf.Argument.IsNull(field, nameof(field));

            bool isFound = GetReferenceDictionary<TKey>(field).TryGetValue(key, out RepositoryObjectId objectId);
            value = objectId ?? RepositoryObjectId.Empty;
            return isFound;
        }

        /// <summary>
        /// Counts through the untyped IDictionary, so, like GetDictionaryReferenceValues, it needs
        /// no TKey.
        /// </summary>
        public int GetReferenceDictionaryIdsCount(DataReferenceDictionaryFieldId field)
        {
            Guard.ThrowIf.Argument.IsNull(field, nameof(field));

            if (!_dictionaryReferences.TryGetValue(field, out IDictionary dictionary))
                throw new ArgumentException($"Unknown field {field} in {_dataDescriptor.DataTypeId}");

            return dictionary.Count;
        }

        /// <summary>
        /// With no cache for the field, result is null and false is returned; with a cache whose
        /// key type is not TKey, InvalidOperationException is thrown.
        /// </summary>
        public bool TryGetReferenceIdFromCache<TKey>(DataReferenceCollectionFieldId ownerField, TKey key, out RepositoryObjectId result)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Guard.ThrowIf.Argument.IsNull(ownerField, nameof(ownerField));

            if (_collectionCaches.TryGetValue(ownerField, out IDictionary dictionary))
            {
                if (dictionary is not ConcurrentDictionary<TKey, RepositoryObjectId> concurrentDictionary)
                    throw new InvalidOperationException("Different cache types for one collection are not supported");
                return concurrentDictionary.TryGetValue(key, out result);
            }
            result = null;
            return false;
        }

        /// <summary>
        /// GetOrAdd creates a cache typed by this call's TKey on first use; the indexer then adds
        /// or overwrites the entry for key.
        /// </summary>
        public void PutReferenceIdToCache<TKey>(DataReferenceCollectionFieldId ownerField, TKey key, RepositoryObjectId value)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Guard.ThrowIf.Argument.IsNull(ownerField, nameof(ownerField));

            if (_collectionCaches.GetOrAdd(ownerField, _ => new ConcurrentDictionary<TKey, RepositoryObjectId>()) is not ConcurrentDictionary<TKey, RepositoryObjectId> concurrentDictionary)
                throw new InvalidOperationException("Different cache types for one collection are not supported");

            concurrentDictionary[key] = value;
        }

        /// <summary>
        /// Accepts null to clear the reference and returns a revert even when the value does not
        /// change. Only this object's forward map changes; backward sets change only through the
        /// AddBackwardReferenceId and RemoveBackwardReferenceId members.
        /// </summary>
        StateChangeRevert IObjectStateInternal.SetForwardReference(DataReferenceFieldId fieldId, RepositoryObjectId toRepositoryObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            if (!_forwardReferences.ContainsKey(fieldId))
                throw new ArgumentException($"Unknown reference field {fieldId} in {_dataDescriptor.DataTypeId}");

            RepositoryObjectId oldValue = _forwardReferences[fieldId];
            _forwardReferences[fieldId] = toRepositoryObjectId;
            return new StateChangeRevert(() => _forwardReferences[fieldId] = oldValue);
        }

        /// <summary>
        /// Returns null when the id is already in the collection; on a real add it empties the
        /// cache, and the revert removes the id and empties the cache again.
        /// </summary>
        StateChangeRevert IObjectStateInternal.TryAddReferenceIdToCollection(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            HashSet<RepositoryObjectId> referenceSet = GetForwardCollectionReferences(fieldId);
            if(!referenceSet.Add(referencedId))
                return null;

            ClearCacheForCollection(fieldId);
            return new StateChangeRevert(() =>
            {
                referenceSet.Remove(referencedId);
                ClearCacheForCollection(fieldId);
            });
        }

        /// <summary>
        /// Throws ArgumentException for a field the descriptor did not list as a reference
        /// collection.
        /// </summary>
        public ReadOnlySet<RepositoryObjectId> GetReferenceIds(DataReferenceCollectionFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            return GetForwardCollectionReferences(fieldId);
        }

        public int GetReferencesCount(DataReferenceCollectionFieldId ownerField)
        {
            Guard.ThrowIf.Argument.IsNull(ownerField, nameof(ownerField));

            return GetForwardCollectionReferences(ownerField).Count;
        }

        public bool ContainsInReferencesIds(DataReferenceCollectionFieldId ownerField, RepositoryObjectId itemObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(itemObjectId, nameof(itemObjectId));
            Guard.ThrowIf.Argument.IsNull(ownerField, nameof(ownerField));

            return GetForwardCollectionReferences(ownerField).Contains(itemObjectId);
        }

        /// <summary>
        /// Shared lookup for all forward collection members, giving one ArgumentException message
        /// for unknown collection fields.
        /// </summary>
        private HashSet<RepositoryObjectId> GetForwardCollectionReferences(DataReferenceCollectionFieldId fieldId)
        {
            if (!_forwardCollectionReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> references))
                throw new ArgumentException($"Unknown collection field {fieldId} in {_dataDescriptor.DataTypeId}");
            return references;
        }

        /// <summary>
        /// The unchecked cast throws InvalidCastException when T differs from the type of the
        /// factory-made field.
        /// </summary>
        private IDataField<T> GetDataField<T>(DataValueFieldId fieldName)
        {
            if (!_fields.TryGetValue(fieldName, out IDataField field))
                throw new ArgumentException($"Unknown field {fieldName} in {_dataDescriptor.DataTypeId}");
            return (IDataField<T>)field;
        }

        /// <summary>
        /// Relies on the factory having created a Dictionary&lt;TKey, RepositoryObjectId&gt;; a
        /// different TKey or dictionary class makes the cast throw.
        /// </summary>
        private Dictionary<TKey, RepositoryObjectId> GetReferenceDictionary<TKey>(DataReferenceDictionaryFieldId fieldId)
        {
            if (!_dictionaryReferences.TryGetValue(fieldId, out IDictionary dictionary))
                throw new ArgumentException($"Unknown field {fieldId} in {_dataDescriptor.DataTypeId}");
            return (Dictionary<TKey, RepositoryObjectId>)dictionary;
        }

        /// <summary>
        /// The cache is emptied but kept, so the key type fixed by the first put stays in force for
        /// that field.
        /// </summary>
        private void ClearCacheForCollection(DataReferenceCollectionFieldId ownerField)
        {
            if(_collectionCaches.TryGetValue(ownerField, out IDictionary dictionary))
                dictionary.Clear();
        }

        /// <summary>
        /// The Conditional attribute drops calls to this method from builds without the DEBUG
        /// symbol. A null id passes; a non-null id must be in the forward collection. An unknown
        /// field makes the indexer throw KeyNotFoundException.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void ValidateCacheValueIsPresentInCollection(DataReferenceCollectionFieldId ownerField, RepositoryObjectId id)
        {
            if(id is null)
                return;
            if(!_forwardCollectionReferences[ownerField].Contains(id))
                throw new InvalidOperationException("Only value from collection can be added to cache");
        }
    }
}
