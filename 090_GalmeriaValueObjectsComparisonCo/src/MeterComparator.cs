/*
 * Compares Meter values within Meter.Epsilon for equality and ordering, with no null guard, so
 * near-equal values also order as 0; Equatable and Comparable groups are advertised.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class MeterComparator : ValueObjectComparatorBase<Meter>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Meter left, Meter right) => left.Equals(right, Meter.Epsilon);

    /// <inheritdoc />
    protected override Int32 CompareTo(Meter left, Meter right)
    {
        // The tolerance test comes first so that values equal within Epsilon order as 0.
        if (left.Equals(right, Meter.Epsilon))
        {
            return 0;
        }
        // Reached only when the tolerant Equals failed; the result is strictly 1 or -1.
        return left.GreaterThan(right, Meter.Epsilon) ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
