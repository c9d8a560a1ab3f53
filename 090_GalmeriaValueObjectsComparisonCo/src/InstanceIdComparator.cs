/*
 * Compares two InstanceId values for equality via InstanceId.Equals with no null guard,
 * advertising only the Equatable operator group.
 */
namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class InstanceIdComparator : ValueObjectComparatorBase<InstanceId>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(InstanceId left, InstanceId right) => left.Equals(right);

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
