/*
 * Compares Current values with a tolerance of Current.Epsilon and offers both equality and
 * ordering operators.
 */
namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CurrentComparator : ValueObjectComparatorBase<Current>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable |
                                                             ComparisonOperatorsGroup.Comparable);

        protected override bool EqualsTo(Current left, Current right) => left.Equals(right, Current.Epsilon);

        /// <summary>
        /// Values within Current.Epsilon of each other give 0. Otherwise GreaterThan, using the
        /// same tolerance, picks 1 or -1.
        /// </summary>
        protected override int CompareTo(Current left, Current right)
        {
            if (left.Equals(right, Current.Epsilon))
                return 0;
            return left.GreaterThan(right, Current.Epsilon)
                ? 1
                : -1;
        }
    }
}
