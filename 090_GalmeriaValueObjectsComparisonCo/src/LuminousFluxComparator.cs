/*
 * Compares LuminousFlux values within LuminousFlux.Epsilon for equality and ordering, with no null
 * guard, so near-equal values also order as 0; Equatable and Comparable groups are advertised.
 */
using Galmeria.Common.ValueObjects.Lighting;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LuminousFluxComparator : ValueObjectComparatorBase<LuminousFlux>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(LuminousFlux left, LuminousFlux right) => left.Equals(right, LuminousFlux.Epsilon);

    /// <inheritdoc />
    protected override Int32 CompareTo(LuminousFlux left, LuminousFlux right)
    {
        // Same tolerant test as EqualsTo, so ordering returns 0 exactly when equality would report
        // true.
        if (left.Equals(right, LuminousFlux.Epsilon))
        {
            return 0;
        }
        // Only reached after the tolerant Equals failed; GreaterThan then gives strictly 1 or -1.
        return left.GreaterThan(right, LuminousFlux.Epsilon) ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
