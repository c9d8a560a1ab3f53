/*
 * Writable extension of the read-only reflection: it creates objects, sets value and instance
 * fields, and edits single, collection and dictionary references. For transient collection fields,
 * add returns a T and removal returns a bool, while the data-field forms return void. The read
 * methods here mirror the read-only ones but yield writable IRepositoryObject types.
 */
namespace Galmeria.ModelsRepository.Objects
{
    using System.Collections.Generic;
    using DataProvider;
    using System.Diagnostics.CodeAnalysis;

    public interface IRepositoryObjectReflection : IReadOnlyRepositoryObjectReflection
    {
        T NewObject<T>() where T : class, IRepositoryObject;

        /// <summary>
        /// The cloning overload requires a read-write target type, while the plain overload accepts
        /// any repository object class.
        /// </summary>
        T NewObject<T>(IReadOnlyRepositoryObject cloneFrom) where T : class, IReadWriteRepositoryObject;

        void SetValue<TValue>(DataValueFieldId field, TValue value);

        /// <summary>
        /// Instance fields have a regular setter, a transient setter and a clear.
        /// </summary>
        void SetInstanceValue<T>(InstanceFieldId fieldId, T value);
        void SetTransientInstanceValue<T>(InstanceFieldId fieldId, T value);
        void ClearInstanceValue(InstanceFieldId fieldId);

        /// <summary>
        /// Takes a bool for the field's opened state.
        /// </summary>
        void SetInstanceValueOpened(InstanceFieldId fieldId, bool isOpened);

        void SetReferenceObject<T>(DataReferenceFieldId field, T referencedObject) where T : class, IRepositoryObject;

        void AddToReferenceCollection<T>(DataReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject;
        void RemoveFromReferenceCollection<T>(DataReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject;
        /// <summary>
        /// Data collection items can be removed by object or by RepositoryObjectId.
        /// </summary>
        void RemoveFromReferenceCollection(DataReferenceCollectionFieldId field, RepositoryObjectId referenceObjectId);

        /// <summary>
        /// Unlike the void data-field form, this returns a T.
        /// </summary>
        T AddToReferenceCollection<T>(TransientReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject;
        bool RemoveFromReferenceCollection<T>(TransientReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject;
        bool RemoveFromReferenceCollection(TransientReferenceCollectionFieldId field, RepositoryObjectId referencedId);
        void ClearReferenceCollection(TransientReferenceCollectionFieldId field);

        /// <summary>
        /// Takes the owning collection field and returns the new T.
        /// </summary>
        T NewObjectAtCollection<T>(DataReferenceCollectionFieldId ownerField) where T : class, IRepositoryObject;

        IEnumerable<T> GetBackwardReferences<T>(DataReferenceFieldId field) where T : class, IRepositoryObject;
        IEnumerable<T> GetBackwardReferences<T>(DataReferenceCollectionFieldId field) where T : class, IRepositoryObject;

        /// <summary>
        /// The result is nullable, and contextId is null when omitted.
        /// </summary>
        T? GetReferenceObject<T>(DataReferenceFieldId field, InstanceContextId? contextId = null) where T : class, IRepositoryObject;

        IEnumerable<T> GetCollectionReferences<T>(DataReferenceCollectionFieldId field) where T : class, IRepositoryObject;
        IEnumerable<T> GetCollectionReferences<T>(TransientReferenceCollectionFieldId field) where T : class, IRepositoryObject;

        IEnumerable<KeyValuePair<TKey, TValue>> GetDictionaryReferences<TKey, TValue>(DataReferenceDictionaryFieldId field) where TValue : class, IRepositoryObject;

        /// <summary>
        /// Try pattern: the out value may be null when false is returned.
        /// </summary>
        bool TryGetDictionaryReference<TKey, TValue>(DataReferenceDictionaryFieldId field, TKey key, [MaybeNullWhen(false)] out TValue value)
            where TValue : class, IRepositoryObject;

        void SetToReferenceDictionary<TKey, TValue>(DataReferenceDictionaryFieldId dictionaryFieldId, TKey key, TValue item) where TValue : class, IRepositoryObject;

        /// <summary>
        /// Dictionary entries are removed by key alone.
        /// </summary>
        void RemoveFromReferenceDictionary<TKey>(DataReferenceDictionaryFieldId dictionaryFieldId, TKey key);

        /// <summary>
        /// A typed generic form alongside the untyped read-only GetRootObject.
        /// </summary>
        T GetRootObject<T>() where T : class, IRepositoryRootObject;
    }
}
