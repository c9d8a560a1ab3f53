/*
 * Formats a uint with parameterless ToString, so 4294967295 gives "4294967295".
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class UintToStringValueTypeConverter : ValueTypeConverter<uint, string>
{
    public override string Convert(ExpressionEvaluationContext context, uint from)
    {
        return from.ToString();
    }
}
