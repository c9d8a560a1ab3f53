/*
 * Clears the entry stored under a key in an object's reference dictionary and reports the change
 * as an item-changed event whose new value is null. Only the dictionary owner is modified here; no
 * backward reference is touched.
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
    public abstract class RemoveReferenceIdFromDictionaryOperation : DictionaryElementOperation
    {
        /// <summary>
        /// Exposes the generic key type through the non-generic base, so callers holding the
        /// abstract type can still learn T.
        /// </summary>
        public abstract Type KeyType { get; }
    }

    public sealed class RemoveReferenceIdFromDictionaryOperation<T> : RemoveReferenceIdFromDictionaryOperation
    {
        private readonly T _key;
        public override RepositoryObjectId DictionaryOwnerId { get; }
        public override DataReferenceDictionaryFieldId FieldId { get; }
        public override Object Key => _key;
        public override Type KeyType => typeof(T);
        public RemoveReferenceIdFromDictionaryOperation(
            RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, T key)
        {
            Guard.ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // Rejecting a null key keeps the Key.Equals and Key.GetHashCode calls in the
            // dictionary overlap checks working on a real object.
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            DictionaryOwnerId = objectId;
            FieldId = fieldId;
            _key = key;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            var objectState = repositoryState.GetModifiableModel(DictionaryOwnerId.ModelId).
                GetModifiableObject(DictionaryOwnerId.Id);
            // The out parameter yields the id that was stored under the key. A null revert means
            // nothing was removed, and the result is then a no-effect result.
            var revert = objectState.TryRemoveReferenceIdFromDictionary(FieldId, _key, out var referencedObjectId);
            if (revert == null)
            {
                return resultBuilder.BuildNoEffectResult();
            }
            resultBuilder.AppendRevert(revert);
            var externalEvent = new ReferenceDictionaryFieldItemChangedEventArgs(
                new InstanceId(DictionaryOwnerId), FieldId, _key, null);
            // The revert event restores the removed id; it is the inverse of the external event,
            // which sets the key to null.
            var revertEvent = new ReferenceDictionaryFieldItemChangedEventArgs(
                new InstanceId(DictionaryOwnerId), FieldId, _key, new InstanceId(referencedObjectId));
            return resultBuilder.Build(externalEvent, revertEvent, objectState.DataTypeId);
        }

        [Localizable(false)]
        public override String ToString()
        {
            return nameof(RemoveReferenceIdFromDictionaryOperation) + ", "
                + $"Dictionary: ({DictionaryOwnerId.ToString()}:{FieldId.ToString()}), Key: {_key}";
        }
    }
}
