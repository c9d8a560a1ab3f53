/*
 * Converts money to plain text as its amount in conventional units. It takes no dimension argument
 * and adds no currency sign.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForMoney : ICustomFunction<Money, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, Money value)
    {
        // The amount is printed with up to three decimals, so 10.5 prints "10.5" and 3 prints "3".
        return ValueObjectsAccess.ConventionalUnits.ValueInConventionalUnits(value.ConventionalUnits).ToString("0.###;-0.###;0");
    }
}
