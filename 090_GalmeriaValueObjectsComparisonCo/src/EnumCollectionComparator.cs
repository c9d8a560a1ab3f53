/*
 * Generic comparator for read-only lists of any enum type T, offering equality and containment
 * operators. Unlike the other comparators it carries no lifetime attribute.
 * EnumCollectionComparatorsGenerator closes it over each enum element type it finds and creates it
 * through Activator.CreateInstance.
 */
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    internal sealed class EnumCollectionComparator<T>
        : ValueObjectComparatorBase<IReadOnlyList<T>>
            where T : struct, Enum
    {
        public override ConstantList<ComparisonOperator>
            SupportedOperators { get; } =
                SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable);

        protected override bool EqualsTo(IReadOnlyList<T> left, IReadOnlyList<T> right)
        {
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            return left.SequenceContainsSameElements(right);
        }

        /// <summary>
        /// True when every value of right is present in left, in any order and regardless of how
        /// often it occurs. An empty right list gives true, and a null list on either side throws.
        /// </summary>
        protected override bool Contains(IReadOnlyList<T> left, IReadOnlyList<T> right)
        {
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            ReadOnlyListEnumerator<T> enumerator = ReadOnlyListStatic.ToReadOnly(right).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    T value = enumerator.Current;
                    if (!left.Contains(value))
                        return false;
                }
            }
            finally
            {
                // Dispose runs in finally, so the early false return still releases the
                // enumerator.
                enumerator.Dispose();
            }
            return true;
        }
    }
}
