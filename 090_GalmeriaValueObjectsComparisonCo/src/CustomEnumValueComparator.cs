/*
 * Compares CustomEnumValue instances for equality only, through their own Equals. A null on either
 * side throws first.
 */
namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CustomEnumValueComparator : ValueObjectComparatorBase<CustomEnumValue>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

        protected override bool EqualsTo(CustomEnumValue left, CustomEnumValue right)
        {
            // The right argument is checked before the left, so when both are null the error names
            // the right one.
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            return left.Equals(right);
        }
    }
}
