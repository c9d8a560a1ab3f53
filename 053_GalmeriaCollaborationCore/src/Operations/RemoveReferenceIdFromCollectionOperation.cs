/*
 * Removes one referenced id from an object's reference collection and also drops the matching
 * backward reference held by the referenced object. Both objects are fetched before anything
 * changes. The removal from the owner comes first, and the backward link is removed only if that
 * removal had an effect. The result carries a removed event outward and an added event for
 * undoing.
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
    public sealed class RemoveReferenceIdFromCollectionOperation : CollectionElementOperation
    {
        public override RepositoryObjectId CollectionOwnerId { get; }
        public override DataReferenceCollectionFieldId CollectionFieldId { get; }
        public override RepositoryObjectId ReferencedId { get; }
        public RemoveReferenceIdFromCollectionOperation(
            RepositoryObjectId collectionOwnerId, DataReferenceCollectionFieldId collectionFieldId,
            RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(collectionFieldId, nameof(collectionFieldId));
            Guard.ThrowIf.Argument.IsNull(collectionOwnerId, nameof(collectionOwnerId));
            Guard.ThrowIf.Argument.IsNull(collectionFieldId, nameof(collectionFieldId));
            CollectionOwnerId = collectionOwnerId;
            CollectionFieldId = collectionFieldId;
            ReferencedId = referencedId;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            var ownerObject = repositoryState.GetModifiableModel(CollectionOwnerId.ModelId).
                GetModifiableObject(CollectionOwnerId.Id);
            var referencedObject = repositoryState.GetModifiableModel(ReferencedId.ModelId).
                GetModifiableObject(ReferencedId.Id);
            // A null revert means the id was not removed from the collection. The operation then
            // reports no effect and leaves the referenced object's backward references untouched.
            var revert1 = ownerObject.TryRemoveReferenceIdFromCollection(CollectionFieldId, ReferencedId);
            if(revert1 == null)
            {
                return resultBuilder.BuildNoEffectResult();
            }
            resultBuilder.AppendRevert(revert1);
            // The backward reference is keyed by the same collection field and owner, mirroring
            // the forward entry just removed.
            var revert2 = referencedObject.RemoveBackwardReferenceId(CollectionFieldId, CollectionOwnerId);
            resultBuilder.AppendRevert(revert2);
            var externalEvent = new ReferenceCollectionFieldItemRemovedEventArgs(
                new InstanceId(CollectionOwnerId), CollectionFieldId, new InstanceId(ReferencedId));
            // The revert event is the inverse of the external one: it re-adds the same owner,
            // field and referenced id.
            var revertEvent = new ReferenceCollectionFieldItemAddedEventArgs(
                new InstanceId(CollectionOwnerId), CollectionFieldId, new InstanceId(ReferencedId));
            // The owner's data type is reported, not the referenced object's.
            return resultBuilder.Build(externalEvent, revertEvent, ownerObject.DataTypeId);
        }

        [Localizable(false)]
        public override String ToString()
        {
            return nameof(RemoveReferenceIdFromCollectionOperation) + ", "
                + $"Collection: ({CollectionOwnerId.ToString()}:{CollectionFieldId.ToString()}), "
                + $"ReferencedId: {ReferencedId.ToString()}";
        }
    }
}
