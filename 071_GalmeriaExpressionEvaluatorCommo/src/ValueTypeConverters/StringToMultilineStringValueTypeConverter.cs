/*
 * Wraps a string in a MultilineString after rejecting null; MultilineStringToString unwraps it
 * back to the same text.
 */
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class StringToMultilineStringValueTypeConverter : ValueTypeConverter<string, MultilineString>
{
    public override MultilineString Convert(ExpressionEvaluationContext context, string from)
    {
        ThrowIf.Argument.IsNull(from);

        return new MultilineString(from);
    }
}
