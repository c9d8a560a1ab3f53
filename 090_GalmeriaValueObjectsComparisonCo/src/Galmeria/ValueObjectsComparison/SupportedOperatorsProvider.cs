using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ValueObjectsComparison
{
    internal static class SupportedOperatorsProvider
    {
        /// <summary>
        /// Returns the operators allowed for the given flag combination. NotSpecified is always first, and
        /// the groups follow in the order of SupportedOperators.
        /// </summary>
        internal static ConstantList<ComparisonOperator> GetSupportedOperators(ComparisonOperatorsGroup groups)
        {
            ConstantList<ComparisonOperator>.Builder builder = ConstantList.CreateBuilder<ComparisonOperator>();
            // NotSpecified is present whatever flags are passed, even when none match.
            builder.Add(ComparisonOperator.NotSpecified);
            // Every group whose flag is set contributes its operators. For example, Equatable |
            // Comparable gives NotSpecified, Equal, NotEqual, LessOrEqual, GreaterOrEqual,
            // Greater and Less.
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
                 ConstantList.Create(ComparisonOperator.Equal, ComparisonOperator.NotEqual)),
                (ComparisonOperatorsGroup.Comparable,
                 ConstantList.Create(ComparisonOperator.LessOrEqual, ComparisonOperator.GreaterOrEqual,
                                     ComparisonOperator.Greater, ComparisonOperator.Less)),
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
