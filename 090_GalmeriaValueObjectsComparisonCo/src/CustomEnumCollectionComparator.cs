/*
 * Compares read-only lists of CustomEnumValue and offers equality and containment operators.
 * Equality is decided by SequenceContainsSameElements. Containment holds when every element of the
 * right list is present in the left list, and either check throws on a null list.
 */
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class
        CustomEnumCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<CustomEnumValue>>
    {
        public override ConstantList<ComparisonOperator>
            SupportedOperators { get; } =
                SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable);

        protected override bool EqualsTo(IReadOnlyList<CustomEnumValue> left, IReadOnlyList<CustomEnumValue> right)
        {
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            return left.SequenceContainsSameElements(right);
        }

        /// <summary>
        /// Returns true when each element of right occurs in left, in any order. A duplicate in
        /// right needs only one match in left, and an empty right list gives true.
        /// </summary>
        protected override bool Contains(IReadOnlyList<CustomEnumValue> left, IReadOnlyList<CustomEnumValue> right)
        {
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            ReadOnlyListEnumerator<CustomEnumValue> enumerator = ReadOnlyListStatic.ToReadOnly(right).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    CustomEnumValue value = enumerator.Current;
                    // The loop stops at the first element of right that is missing from left.
                    if (!left.Contains(value))
                        return false;
                }
            }
            finally
            {
                // The finally block disposes the enumerator even when the loop returns false
                // early.
                enumerator.Dispose();
            }
            return true;
        }
    }
}
