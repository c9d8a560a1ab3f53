/*
 * Compares Money values for equality and ordering using Money's own Equals and > operator, with no
 * tolerance argument and no null guard; Equatable and Comparable groups are advertised.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class MoneyComparator : ValueObjectComparatorBase<Money>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Money left, Money right) => left.Equals(right);

    /// <inheritdoc />
    protected override Int32 CompareTo(Money left, Money right)
    {
        // Equality is tested first so CompareTo returns 0 exactly when EqualsTo would report true.
        if (left.Equals(right))
        {
            return 0;
        }
        // Reached only when Equals is false, so the > operator alone decides between 1 and -1.
        return left > right ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
