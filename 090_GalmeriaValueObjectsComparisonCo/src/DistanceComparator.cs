/*
 * Compares Distance values with a tolerance of Distance.Epsilon and offers both equality and
 * ordering operators.
 */
namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class DistanceComparator : ValueObjectComparatorBase<Distance>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable |
                                                             ComparisonOperatorsGroup.Comparable);

        protected override bool EqualsTo(Distance left, Distance right) => left.Equals(right, Distance.Epsilon);

        /// <summary>
        /// The equality check runs first, so values within Distance.Epsilon give 0. Otherwise
        /// GreaterThan, using the same tolerance, chooses 1 or -1.
        /// </summary>
        protected override int CompareTo(Distance left, Distance right)
        {
            if (left.Equals(right, Distance.Epsilon))
                return 0;
            return left.GreaterThan(right, Distance.Epsilon)
                ? 1
                : -1;
        }
    }
}
