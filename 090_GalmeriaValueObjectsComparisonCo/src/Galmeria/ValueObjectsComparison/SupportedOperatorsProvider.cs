using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ValueObjectsComparison
{
    internal static class SupportedOperatorsProvider
    {
        /// <summary>
        /// Returns the operators allowed for the given flag combination. Empty is always first, and
        /// the groups follow in the order of SupportedOperators.
        /// </summary>
        internal static ConstantList<ComparisonOperator> GetSupportedOperators(ComparisonOperatorsGroup groups)
        {
            ConstantList<ComparisonOperator>.Builder builder = ConstantList.CreateBuilder<ComparisonOperator>();
            // Empty is present whatever flags are passed, even when none match.
            builder.Add(ComparisonOperator.Empty);
            // Every group whose flag is set contributes its operators. For example, Equatable |
            // Comparable gives Empty, Equals, NotEqual, LessThanOrEqual, GreaterThanOrEquals,
            // GreaterThan and LessThan.
            foreach ((var operatorGroup, var operators) in SupportedOperators)
            {
                if (groups.HasFlag(operatorGroup))
                    builder.AddRangeReadOnly(operators);
            }
            return builder.MoveToConstant();
        }

        private static readonly
            ConstantList<(ComparisonOperatorsGroup Group, ConstantList<ComparisonOperator> Operators)>
            SupportedOperators = ConstantList.Create(
                (ComparisonOperatorsGroup.Equatable,
                 ConstantList.Create(ComparisonOperator.Equals, ComparisonOperator.NotEqual)),
                (ComparisonOperatorsGroup.Comparable,
                 ConstantList.Create(ComparisonOperator.LessThanOrEqual, ComparisonOperator.GreaterThanOrEquals,
                                     ComparisonOperator.GreaterThan, ComparisonOperator.LessThan)),
                (ComparisonOperatorsGroup.Containable,
                 ConstantList.Create(ComparisonOperator.Contains, ComparisonOperator.NotContains)),
                (ComparisonOperatorsGroup.ExactPlaceContainable,ConstantList.Create(
                    ComparisonOperator.ElementAt,
                    ComparisonOperator.NotElementAt,
                    ComparisonOperator.ExactPlaceContains,
                    ComparisonOperator.NotExactPlaceContains))
            );
    }
}
