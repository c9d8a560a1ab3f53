/*
 * Makes dictionary-element operations overlap when they target the same owner, dictionary field
 * and key, whatever value they store. So a set and a removal of one key conflict, while operations
 * on different keys do not.
 */
using Guard;

using Galmeria.ModelsRepository.DataProvider;
using System;

namespace Galmeria.Collaboration.Core.Operations
{
    public abstract class DictionaryElementOperation : Operation
    {
        public abstract RepositoryObjectId DictionaryOwnerId { get; }
        public abstract DataReferenceDictionaryFieldId FieldId { get; }
        public abstract Object Key { get; }
        public sealed override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            // Key is compared through object.Equals, so keys of different boxed types never match;
            // for example, an int 1 and a long 1 are different keys.
            return other is DictionaryElementOperation o && DictionaryOwnerId.Equals(o.DictionaryOwnerId) &&
                FieldId.Equals(o.FieldId) && Key.Equals(o.Key);
        }

        public sealed override int GetOverlapHashCode()
        {
            return unchecked(((((17 * 23) + DictionaryOwnerId.GetHashCode()) * 23 + FieldId.GetHashCode()) * 23) + Key.GetHashCode());
        }
    }
}
