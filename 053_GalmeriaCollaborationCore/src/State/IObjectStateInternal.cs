/*
 * Write side of object state. Every mutator returns a StateChangeRevert delegate, and several also
 * give the replaced value through an out parameter. SetValueOperation shows the pattern: it passes
 * the delegate to OperationResultBuilder.AppendRevert and uses the old and new values to build
 * forward and reverse PropertyChangedEventArgs.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;


namespace Galmeria.Collaboration.Core.State;

internal interface IObjectStateInternal : IObjectState
{
	StateChangeRevert SetOverridableValue<T>(
		InstanceFieldId fieldId,
		T value,
		out object? oldValue);

	StateChangeRevert TrySetOverridableFieldOpened(
		InstanceFieldId fieldId,
		bool isOpened);

	/// <summary>
	/// Members named Try still return a revert delegate, not a bool, so callers append it like any
	/// other.
	/// </summary>
	StateChangeRevert TryClearOverridableValue(
		InstanceFieldId fieldId,
		out object? oldValue);

	StateChangeRevert SetValue<T>(DataValueFieldId fieldName, T value, out T? oldValue);

	StateChangeRevert SetForwardReference(DataReferenceFieldId fieldId, RepositoryObjectId toRepositoryObjectId);

	StateChangeRevert TryAddReferenceIdToCollection(
		DataReferenceCollectionFieldId fieldId,
		RepositoryObjectId referencedId);

	StateChangeRevert TryRemoveReferenceIdFromCollection(
		DataReferenceCollectionFieldId fieldId,
		RepositoryObjectId referencedId);

	/// <summary>
	/// Backward references have separate add and remove overloads for single and collection
	/// reference fields, picked by the field identifier type.
	/// </summary>
	StateChangeRevert AddBackwardReferenceId(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referenceId);

	StateChangeRevert AddBackwardReferenceId(DataReferenceFieldId fieldId, RepositoryObjectId referenceId);

	StateChangeRevert RemoveBackwardReferenceId(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referenceId);

	StateChangeRevert RemoveBackwardReferenceId(DataReferenceFieldId fieldId, RepositoryObjectId referenceId);

	StateChangeRevert SetReferenceIdToDictionary<TKey>(
		DataReferenceDictionaryFieldId fieldId,
		TKey key,
		RepositoryObjectId referencedId,
		out RepositoryObjectId oldReferencedId);

	StateChangeRevert TryRemoveReferenceIdFromDictionary<TKey>(
		DataReferenceDictionaryFieldId fieldId,
		TKey key,
		out RepositoryObjectId oldReferencedId);
}
