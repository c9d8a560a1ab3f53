/*
 * Read-only reflective access to a repository object through typed field ids: its id, data
 * descriptor, value fields, root objects and references. References are read in three shapes
 * (single, collection and keyed dictionary), plus backward-reference reads over single and
 * collection fields. It also exposes the current context's instance values and opened fields, and
 * the connection token.
 */
namespace Galmeria.ModelsRepository.Objects
{
    using System.Collections.Generic;
    using Connection;
    using DataProvider;
    using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;
    using Galmeria.Collections.WriteProtected.ReadOnly.Set;
    using System.Diagnostics.CodeAnalysis;

    public interface IReadOnlyRepositoryObjectReflection
    {
        InstanceId Id { get; }

        IDataDescriptor DataDescriptor { get; }

        IEnumerable<TRoot> GetRootObjects<TRoot>()
            where TRoot : class, IRepositoryRootObject;

        /// <summary>
        /// Both current-context accessors return write-protected read-only collections keyed by
        /// InstanceFieldId.
        /// </summary>
        ReadOnlyDictionary<InstanceFieldId, DataProvider.Fields.IDataField> GetCurrentContextInstanceValues();
        ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields();

        TValue GetValue<TValue>(DataValueFieldId field);

        IReadOnlyRepositoryRootObject GetRootObject();

        /// <summary>
        /// Try pattern: when false is returned the out object may be null.
        /// </summary>
        bool TryGetObject(RepositoryObjectId objectId, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject repositoryObject);

        /// <summary>
        /// Takes another reflection rather than a token as its argument.
        /// </summary>
        bool BelongToSameRepositoryConnection(IReadOnlyRepositoryObjectReflection otherObject);

        IRepositoryConnectionToken ConnectionToken { get; }

        /// <summary>
        /// The result is nullable, and contextId is null when omitted.
        /// </summary>
        T? GetReadOnlyReferenceObject<T>(DataReferenceFieldId field, InstanceContextId? contextId = null)
            where T : class, IReadOnlyRepositoryObject;

        IEnumerable<T> GetReadOnlyCollectionReferences<T>(DataReferenceCollectionFieldId field)
            where T : class, IReadOnlyRepositoryObject;

        /// <summary>
        /// Membership and length queries have overloads for data collection fields and transient
        /// collection fields; only the data field form also accepts a typed item.
        /// </summary>
        bool ContainsInReferenceCollection<T>(DataReferenceCollectionFieldId field, T itemObject)
            where T : class, IRepositoryObject;

        bool ContainsInReferenceCollection(DataReferenceCollectionFieldId field, RepositoryObjectId repositoryObjectId);

        bool ContainsInReferenceCollection(TransientReferenceCollectionFieldId field, RepositoryObjectId repositoryObjectId);

        int LengthOfReferenceCollection(DataReferenceCollectionFieldId field);

        int LengthOfReferenceCollection(TransientReferenceCollectionFieldId field);

        /// <summary>
        /// Dictionary reads yield either key/value pairs or values alone; the values must be
        /// read-only repository objects.
        /// </summary>
        IEnumerable<KeyValuePair<TKey, TValue>> GetReadOnlyDictionaryReferences<TKey, TValue>(DataReferenceDictionaryFieldId field)
            where TValue : class, IReadOnlyRepositoryObject;

        IEnumerable<TValue> GetReadOnlyDictionaryReferenceValues<TValue>(DataReferenceDictionaryFieldId field)
            where TValue : class, IReadOnlyRepositoryObject;

        int GetDictionaryReferencesCount(DataReferenceDictionaryFieldId field);

        IEnumerable<T> GetReadOnlyBackwardReferences<T>(DataReferenceFieldId field)
            where T : class, IReadOnlyRepositoryObject;

        IEnumerable<T> GetReadOnlyBackwardReferences<T>(DataReferenceCollectionFieldId field)
            where T : class, IReadOnlyRepositoryObject;
    }
}
