/*
 * Gives value-setting operations their conflict rule: two overlap when they write the same field
 * of the same object, whatever the value or its type.
 */
using System;

using Guard;

using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Collaboration.Core.Operations
{
    public abstract class SetValueOperation : Operation
    {
        public abstract RepositoryObjectId ObjectId { get; }

        public abstract DataValueFieldId FieldId { get; }

        public abstract Type ValueType { get; }

        public abstract Object NewValue { get; }

        public sealed override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            return other is SetValueOperation o && ObjectId.Equals(o.ObjectId) && FieldId.Equals(o.FieldId);
        }

        public sealed override int GetOverlapHashCode()
        {
            // With hashes 5 and 7 this gives (391+5)*23+7 = 9115.
            return unchecked((((17 * 23) + ObjectId.GetHashCode()) * 23) + FieldId.GetHashCode());
        }
    }
}
