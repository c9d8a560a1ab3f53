/*
 * Collapses a multiline string into one line through ToSingleLineString for the argument-free
 * ToString. The sibling class ToStringFunctionForMultilineStringWithSeparator takes a custom
 * separator.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
[DoNotGenerateOverloadForCollections]
public sealed class ToStringFunctionForMultilineString : ICustomFunction<MultilineString, string>
{
    public string Name => "ToString";
    public string Description => Strings.MultilineStringToStringFunction;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, MultilineString value)
    {
        // Null is rejected here, before ToSingleLineString is called on it.
        Guard.ThrowIf.Argument.IsNull(value);

        return value.ToSingleLineString();
    }
}
