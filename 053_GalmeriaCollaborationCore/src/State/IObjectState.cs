using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;

namespace Galmeria.Collaboration.Core.State;

/// <summary>
/// State of object from direct model.
/// </summary>
public interface IObjectState
{
	/// <summary>
	/// Gets identifier of object.
	/// </summary>
	RepositoryObjectId Id { get; }

	/// <summary>
	/// Gets identifier of type of object.
	/// </summary>
	DataTypeId DataTypeId { get; }

	/// <summary>
	/// Gets all instance values of object.
	/// </summary>
	ReadOnlyDictionary<InstanceFieldId, IDataField> GetInstanceValues();

	/// <summary>
	/// Gets all opened fields.
	/// </summary>
	ReadOnlySet<InstanceFieldId> GetOpenedFields();

	/// <summary>
	/// Tries to read overwritable value.
	/// </summary>
	bool TryGetOverrideValue<T>(InstanceFieldId fieldId, [MaybeNullWhen(false)] out T value);

	/// <summary>
	/// Tries to read if field is opened.
	/// </summary>
	bool IsOverrideFieldOpened(InstanceFieldId fieldId);

	/// <summary>
	/// Gets value from a field.
	/// </summary>
	T GetValue<T>(DataValueFieldId fieldName);

	/// <summary>
	/// Gets reference from a field.
	/// </summary>
	RepositoryObjectId GetReferenceId(DataReferenceFieldId fieldId);

	/// <summary>
	/// Gets references from a field.
	/// </summary>
	ReadOnlySet<RepositoryObjectId> GetReferenceIds(DataReferenceCollectionFieldId fieldId);

	/// <summary>
	/// Check if the reference collection contains reference to the object.
	/// </summary>
	/// <returns>Returns true if the object contains reference to the another object, false otherwise.</returns>
	public bool ContainsInReferencesIds(DataReferenceCollectionFieldId ownerField, RepositoryObjectId itemObjectId);

	/// <summary>
	/// Gets references to the collection items count.
	/// </summary>
	/// <returns>Returns a count of items in a collection.</returns>
	public int GetReferencesCount(DataReferenceCollectionFieldId ownerField);

	/// <summary>
	/// Gets backward references.
	/// </summary>
	ReadOnlySet<RepositoryObjectId> GetBackwardReferences(DataReferenceCollectionFieldId fieldId);

	/// <summary>
	/// Gets backward references.
	/// </summary>
	ReadOnlySet<RepositoryObjectId> GetBackwardReferences(DataReferenceFieldId fieldId);

	/// <summary>
	/// Gets dictionary of references.
	/// </summary>
	ReadOnlyDictionary<TKey, RepositoryObjectId> GetDictionaryReferences<TKey>(
		DataReferenceDictionaryFieldId field);

	/// <summary>
	/// Gets dictionary value references.
	/// </summary>
	IEnumerable<RepositoryObjectId> GetDictionaryReferenceValues(DataReferenceDictionaryFieldId field);

	/// <summary>
	/// Tries to get reference value by key.
	/// </summary>
	bool TryGetDictionaryReference<TKey>(
		DataReferenceDictionaryFieldId field,
		TKey key,
		out RepositoryObjectId value);

	/// <summary>
	/// Gets dictionary reference count.
	/// </summary>
	int GetReferenceDictionaryIdsCount(DataReferenceDictionaryFieldId field);

	/// <summary>
	/// Tries to get collection element object id by key.
	/// </summary>
	/// <returns>Returns true if the element is in collection, false otherwise.</returns>
	public bool TryGetReferenceIdFromCache<TKey>(
		DataReferenceCollectionFieldId ownerField,
		TKey key,
		out RepositoryObjectId result);

	/// <summary>
	/// Adds key-value to collection elements cache.
	/// </summary>
	public void PutReferenceIdToCache<TKey>(
		DataReferenceCollectionFieldId ownerField,
		TKey key,
		RepositoryObjectId value);
}
