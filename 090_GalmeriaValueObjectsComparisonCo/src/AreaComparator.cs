/*
 * Compares Area values with a tolerance of Area.Epsilon and offers equality and ordering
 * operators. Both methods reject null arguments before comparing.
 */
namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class AreaComparator : ValueObjectComparatorBase<Area>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable |
                                                             ComparisonOperatorsGroup.Comparable);

        protected override bool EqualsTo(Area left, Area right)
        {
            // Each argument is checked, right first, so a null on either side throws before Equals
            // is reached.
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            return left.Equals(right, Area.Epsilon);
        }

        protected override int CompareTo(Area left, Area right)
        {
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            // Values equal within Area.Epsilon give 0. Otherwise GreaterThan, using the same
            // tolerance, decides between 1 and -1.
            if (left.Equals(right, Area.Epsilon))
                return 0;
            return left.GreaterThan(right, Area.Epsilon)
                ? 1
                : -1;
        }
    }
}
