/*
 * Compares CalendarTimeInterval values exactly, with no tolerance, and offers both equality and
 * ordering operators.
 */
namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CalendarTimeIntervalComparator : ValueObjectComparatorBase<CalendarTimeInterval>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable |
                                                             ComparisonOperatorsGroup.Comparable);

        protected override bool EqualsTo(
            CalendarTimeInterval left, CalendarTimeInterval right) => left.Equals(right);

        /// <summary>
        /// Returns 0 when Equals holds. Otherwise it returns 1 when the type's &gt; operator holds
        /// and -1 when it does not, so the sign comes from the type's own equality and ordering.
        /// </summary>
        protected override int CompareTo(CalendarTimeInterval left, CalendarTimeInterval right)
        {
            if (left.Equals(right))
                return 0;
            return left > right
                ? 1
                : -1;
        }
    }
}
