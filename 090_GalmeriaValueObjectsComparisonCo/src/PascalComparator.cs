/*
 * Compares Pascal values within Pascal.Epsilon for equality and ordering, with no null guard, so
 * near-equal values also order as 0; Equatable and Comparable groups are advertised.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PascalComparator : ValueObjectComparatorBase<Pascal>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Pascal left, Pascal right) => left.Equals(right, Pascal.Epsilon);

    /// <inheritdoc />
    protected override Int32 CompareTo(Pascal left, Pascal right)
    {
        // Same tolerant test as EqualsTo, keeping ordering consistent with equality.
        if (left.Equals(right, Pascal.Epsilon))
        {
            return 0;
        }
        // Reached only when the tolerant Equals failed; the result is strictly 1 or -1.
        return left.GreaterThan(right, Pascal.Epsilon) ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
