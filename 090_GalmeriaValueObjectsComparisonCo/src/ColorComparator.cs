/*
 * Compares Color values for equality only, through Color.Equals with no tolerance.
 */
namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ColorComparator : ValueObjectComparatorBase<Color>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

        protected override bool EqualsTo(Color left, Color right)
        {
            // A null on either side throws before Equals runs, and the right argument is checked
            // first.
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            return left.Equals(right);
        }
    }
}
