/*
 * Makes instance-value operations overlap when they target the same instance field id. The hash
 * uses that id alone, so overlapping operations share a hash bucket.
 */
using Guard;

using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Collaboration.Core.Operations
{
    public abstract class InstanceValueOperation: Operation
    {
        public abstract InstanceFieldId FieldId { get; }

        public sealed override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return other is InstanceValueOperation o && FieldId.Equals(o.FieldId);
        }

        public sealed override int GetOverlapHashCode()
        {
            return FieldId.GetHashCode();
        }
    }
}
