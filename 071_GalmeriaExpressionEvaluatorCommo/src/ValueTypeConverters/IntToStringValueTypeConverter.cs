/*
 * Formats an int with parameterless ToString, the current culture's general format, so -42 gives
 * "-42".
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class IntToStringValueTypeConverter : ValueTypeConverter<int, string>
{
    public override string Convert(ExpressionEvaluationContext context, int from)
    {
        return from.ToString();
    }
}
