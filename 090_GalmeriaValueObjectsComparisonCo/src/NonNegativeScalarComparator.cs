/*
 * Compares NonNegativeScalar values within NonNegativeScalar.Epsilon for equality and ordering,
 * with no null guard, so values equal within tolerance also order as 0; Equatable and Comparable
 * groups are advertised.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NonNegativeScalarComparator : ValueObjectComparatorBase<NonNegativeScalar>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(NonNegativeScalar left, NonNegativeScalar right) => left.Equals(right, NonNegativeScalar.Epsilon);

    /// <inheritdoc />
    protected override Int32 CompareTo(NonNegativeScalar left, NonNegativeScalar right)
    {
        // The tolerance test runs first, so ordering returns 0 exactly when EqualsTo would report
        // true.
        if (left.Equals(right, NonNegativeScalar.Epsilon))
        {
            return 0;
        }
        // Reached only when the tolerant Equals failed; GreaterThan then chooses strictly between
        // 1 and -1.
        return left.GreaterThan(right, NonNegativeScalar.Epsilon) ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
