/*
 * Compares optional DateTime values held in NullableWrapperOfStruct. Equality uses the wrapper's
 * Equals, while ordering treats two empty values as equal and an empty value as smaller than any
 * set one; Equatable and Comparable groups are advertised.
 */
using Galmeria.CommonValueObjects;
using System;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NullableWrapperOfStructDateTimeComparator : ValueObjectComparatorBase<NullableWrapperOfStruct<DateTime>>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(NullableWrapperOfStruct<DateTime> left, NullableWrapperOfStruct<DateTime> right) => left.Equals(right);

    /// <inheritdoc />
    protected override Int32 CompareTo(NullableWrapperOfStruct<DateTime> left, NullableWrapperOfStruct<DateTime> right)
    {
        // Both empty: the values are equal.
        if (!left.Value.HasValue && !right.Value.HasValue)
        {
            return 0;
        }
        if (left.Value.HasValue && right.Value.HasValue)
        {
            // Both set: defers to DateTime.CompareTo, which compares ticks and ignores Kind.
            return left.Value.Value.CompareTo(right.Value.Value);
        }
        // Exactly one side is set, and the set side is larger: left empty with right set returns
        // -1, and the reverse returns 1.
        return left.Value.HasValue ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
