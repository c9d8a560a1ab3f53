/*
 * Stores a referenced id under a key in an object's reference dictionary, replacing any earlier
 * entry, and reports it as an item-changed event. Only the owner's dictionary is modified; unlike
 * the single-reference and collection operations, no backward reference on the target is added or
 * removed. It overlaps any dictionary-element operation on the same owner, field and key,
 * including a removal.
 */
using System;
using System.ComponentModel;

using Guard;

using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Events;

namespace Galmeria.Collaboration.Core.Operations
{
    public abstract class SetReferenceIdToDictionaryOperation : DictionaryElementOperation
    {
        /// <summary>
        /// KeyType exposes T, and ReferencedId the stored id, to code that holds only the
        /// non-generic base.
        /// </summary>
        public abstract Type KeyType { get; }
        public abstract RepositoryObjectId ReferencedId { get; }
    }

    public sealed class SetReferenceIdToDictionaryOperation<T> : SetReferenceIdToDictionaryOperation
    {
        private readonly T _key;
        public override RepositoryObjectId DictionaryOwnerId { get; }
        public override DataReferenceDictionaryFieldId FieldId { get; }
        public override RepositoryObjectId ReferencedId { get; }
        public override Object Key => _key;
        public override Type KeyType => typeof(T);
        public SetReferenceIdToDictionaryOperation(
            RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, T key,
            RepositoryObjectId referencedId)
        {
            // The referenced id must be non-null, so this operation always stores an entry and
            // never clears one.
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            DictionaryOwnerId = objectId;
            FieldId = fieldId;
            _key = key;
            ReferencedId = referencedId;
        }

        internal override OperationResult
            Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            var objectState = repositoryState.GetModifiableModel(DictionaryOwnerId.ModelId).
                GetModifiableObject(DictionaryOwnerId.Id);

            // The out value is the id previously stored under the key; a null out value is treated
            // below as having no previous entry.
            resultBuilder.AppendRevert(
                objectState.SetReferenceIdToDictionary(FieldId, _key, ReferencedId, out RepositoryObjectId oldObject));
            // A null previous id becomes a null InstanceId?, so the revert event tells listeners
            // that the key has no entry.
            InstanceId? oldObjectId = oldObject == null ? (InstanceId?)null : new InstanceId(oldObject);
            var externalEvent = new ReferenceDictionaryFieldItemChangedEventArgs(
                new InstanceId(DictionaryOwnerId), FieldId, _key, new InstanceId(ReferencedId));
            var revertEvent = new ReferenceDictionaryFieldItemChangedEventArgs(
                new InstanceId(DictionaryOwnerId), FieldId, _key, oldObjectId);
            return resultBuilder.Build(externalEvent, revertEvent, objectState.DataTypeId);
        }

        [Localizable(false)]
        public override String ToString()
        {
            return nameof(SetReferenceIdToDictionaryOperation) + ", " +
                $"Dictionary: ({DictionaryOwnerId.ToString()}:{FieldId.ToString()}), Key: {_key}, " +
                $"ReferencedId: {ReferencedId.ToString()}";
        }
    }
}
