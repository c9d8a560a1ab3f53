/*
 * Compares Angle values with a tolerance of Angle.Epsilon and offers both equality and ordering
 * operators.
 */
namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class AngleComparator : ValueObjectComparatorBase<Angle>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable |
                                                             ComparisonOperatorsGroup.Comparable);

        protected override bool EqualsTo(Angle left, Angle right) => left.Equals(right, Angle.Epsilon);

        /// <summary>
        /// Equality is tested first, so values within Angle.Epsilon order as 0. Otherwise
        /// GreaterThan, using the same tolerance, picks 1 or -1.
        /// </summary>
        protected override int CompareTo(Angle left, Angle right)
        {
            if (left.Equals(right, Angle.Epsilon))
                return 0;
            return left.GreaterThan(right, Angle.Epsilon)
                ? 1
                : -1;
        }
    }
}
