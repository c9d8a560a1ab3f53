/*
 * Defines when two collection-element operations conflict: they overlap only if both are
 * collection-element operations on the same owner, field and referenced object. Edits to different
 * elements of one collection therefore stay independent.
 */
using Guard;

using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Collaboration.Core.Operations
{
    public abstract class CollectionElementOperation: Operation
    {
        public abstract RepositoryObjectId CollectionOwnerId { get; }
        public abstract DataReferenceCollectionFieldId CollectionFieldId { get; }
        public abstract RepositoryObjectId ReferencedId { get; }
        public sealed override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return other is CollectionElementOperation o && CollectionOwnerId.Equals(o.CollectionOwnerId) &&
                CollectionFieldId.Equals(o.CollectionFieldId) && ReferencedId.Equals(o.ReferencedId);
        }

        public sealed override int GetOverlapHashCode()
        {
            // The three ids are combined in the same order that IsOverlaps compares them. With
            // hashes 1, 2 and 3 this gives ((391+1)*23+2)*23+3 = 207417.
            return unchecked(((((17 * 23) + CollectionOwnerId.GetHashCode()) * 23 + CollectionFieldId.GetHashCode()) * 23) + ReferencedId.GetHashCode());
        }
    }
}
