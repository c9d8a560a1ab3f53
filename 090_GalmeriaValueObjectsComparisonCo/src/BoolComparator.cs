/*
 * Compares bool values for equality only. Its operator list holds NotSpecified, Equal and
 * NotEqual, so no ordering is offered.
 */
namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class BoolComparator : ValueObjectComparatorBase<bool>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

        protected override bool EqualsTo(bool left, bool right) => left == right;
    }
}
