/*
 * Formats a double with up to three decimals in the current culture, so 2.50 gives "2.5", and
 * -0.0001 rounds to "0" through the third section.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DoubleToStringValueTypeConverter : ValueTypeConverter<double, string>
{
    public override string Convert(ExpressionEvaluationContext context, double from)
    {
        return from.ToString("0.###;-0.###;0");
    }
}
