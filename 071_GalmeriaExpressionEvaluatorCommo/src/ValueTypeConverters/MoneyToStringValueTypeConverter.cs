/*
 * Writes a Money amount as text by reading its value in conventional units and formatting it with
 * at most three decimals in the current culture.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MoneyToStringValueTypeConverter : ValueTypeConverter<Money, string>
{
    public override string Convert(ExpressionEvaluationContext context, Money from)
    {
        var value = ValueObjectsAccess.ConventionalUnits.ValueInConventionalUnits(from.ConventionalUnits);
        // With the same pattern as the double converter, 12.5 gives "12.5", 3.14159 gives "3.142",
        // and amounts that round to zero give "0".
        return value.ToString("0.###;-0.###;0");
    }
}
