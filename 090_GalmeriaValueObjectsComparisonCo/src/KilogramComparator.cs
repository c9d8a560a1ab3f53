/*
 * Compares Kilogram values within the Kilogram.Epsilon tolerance for both equality and ordering,
 * so equality and ordering agree on near-equal values; Equatable and Comparable groups are
 * advertised.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class KilogramComparator : ValueObjectComparatorBase<Kilogram>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Kilogram left, Kilogram right) => left.Equals(right, Kilogram.Epsilon);

    /// <inheritdoc />
    protected override Int32 CompareTo(Kilogram left, Kilogram right)
    {
        // The tolerance check comes first so that values judged equal order as 0 instead of by
        // their tiny difference.
        if (left.Equals(right, Kilogram.Epsilon))
        {
            return 0;
        }
        // Reached only when the tolerant Equals said false; the result is strictly 1 or -1.
        return left.GreaterThan(right, Kilogram.Epsilon) ? 1 : -1;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
