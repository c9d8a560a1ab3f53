/*
 * Wraps a ConventionalUnits amount in Money through Money.CreateOrThrow, adding no checks of its
 * own; any failure in that factory propagates to the evaluator.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class ConventionalUnitsToMoneyValueTypeConverter : ValueTypeConverter<ConventionalUnits, Money>
{
    public override Money Convert(ExpressionEvaluationContext context, ConventionalUnits conventionalUnits)
    {
        return Money.CreateOrThrow(conventionalUnits);
    }
}
