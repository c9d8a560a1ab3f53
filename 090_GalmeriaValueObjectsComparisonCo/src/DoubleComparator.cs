/*
 * Compares double values with a fixed tolerance of 1e-05 for both equality and ordering, through
 * EqualsWithEpsilon and CompareWithEpsilon.
 */
namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class DoubleComparator : ValueObjectComparatorBase<double>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable |
                                                             ComparisonOperatorsGroup.Comparable);

        /// <summary>
        /// The tolerance is written separately here and in CompareTo, so changing it means editing
        /// both literals.
        /// </summary>
        protected override bool EqualsTo(double left, double right) => left.EqualsWithEpsilon(right, 1e-05);

        protected override int CompareTo(double left, double right) => left.CompareWithEpsilon(right, 1e-05);
    }
}
