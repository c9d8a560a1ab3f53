/*
 * Lets hashed collections treat overlapping operations as equal. The same reference, including two
 * nulls, counts as equal; a single null does not; otherwise IsOverlaps decides.
 */
using System;
using System.Collections.Generic;

using Guard;

namespace Galmeria.Collaboration.Core.Operations
{
    public sealed class OverlappedOperationComparer : IEqualityComparer<Operation>
    {
        public bool Equals(Operation left, Operation right)

        {
            return ReferenceEquals(left, right) || (left != null && right != null && left.IsOverlaps(right));
        }

        public Int32 GetHashCode(Operation operation)
        {
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            return operation.GetOverlapHashCode();
        }
    }
}
