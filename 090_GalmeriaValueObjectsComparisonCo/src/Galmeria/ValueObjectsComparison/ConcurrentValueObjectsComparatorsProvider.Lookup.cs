using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ValueObjectsComparison
{
    internal sealed partial class ConcurrentValueObjectsComparatorsProvider
    {
        /// <summary>
        /// The comparator registered for exactly this value type.
        /// </summary>
        public bool TryGetComparator(Type type, [MaybeNullWhen(false)] out IValueObjectComparator comparator)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            return _comparators.TryGetValue(type, out comparator);
        }
    }
}
