/*
 * Returns a UrlString's Url member as plain text after the Guard library's ThrowIf check has
 * rejected a null argument.
 */
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class UrlStringToStringValueTypeConverter : ValueTypeConverter<UrlString, string>
{
    public override string Convert(ExpressionEvaluationContext context, UrlString from)
    {
        ThrowIf.Argument.IsNull(from);

        return from.Url;
    }
}
