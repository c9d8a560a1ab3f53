/*
 * Unwraps a MultilineString to its Value text after a null check; StringToMultilineString performs
 * the inverse wrapping.
 */
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MultilineStringToStringValueTypeConverter : ValueTypeConverter<MultilineString, string>
{
    public override string Convert(ExpressionEvaluationContext context, MultilineString from)
    {
        ThrowIf.Argument.IsNull(from);

        return from.Value;
    }
}
