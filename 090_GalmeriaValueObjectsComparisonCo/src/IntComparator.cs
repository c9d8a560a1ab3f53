/*
 * Compares Int32 values exactly: equality uses == and ordering uses Int32.CompareTo, which gives
 * negative, zero or positive, so both the Equatable and Comparable groups are advertised.
 */
namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class IntComparator : ValueObjectComparatorBase<Int32>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(Int32 left, Int32 right) => left == right;

    /// <inheritdoc />
    protected override Int32 CompareTo(Int32 left, Int32 right) => left.CompareTo(right);

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
}
