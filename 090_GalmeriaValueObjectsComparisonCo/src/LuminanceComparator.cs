/*
 * Compares Luminance values within Luminance.Epsilon for equality and ordering, with no null
 * guard, so near-equal values also order as 0; Equatable and Comparable groups are advertised.
 */
using Galmeria.Common.ValueObjects.Lighting;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LuminanceComparator : ValueObjectComparatorBase<Luminance>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Luminance left, Luminance right) => left.Equals(right, Luminance.Epsilon);

    /// <inheritdoc />
    protected override Int32 CompareTo(Luminance left, Luminance right)
    {
        // The tolerance test runs first so values equal within Epsilon return 0 rather than being
        // ordered by their tiny difference.
        if (left.Equals(right, Luminance.Epsilon))
        {
            return 0;
        }
        // Reached only when the tolerant Equals failed; the result is strictly 1 or -1.
        return left.GreaterThan(right, Luminance.Epsilon) ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
