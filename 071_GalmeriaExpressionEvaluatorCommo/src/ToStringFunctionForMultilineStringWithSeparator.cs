/*
 * Turns a multiline string into one line through ToSingleLineStringWithSeparator, using a
 * separator the caller supplies, as the two-argument ToString. Both arguments must be non-null.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
[DoNotGenerateOverloadForCollections]
public sealed class ToStringFunctionForMultilineStringWithSeparator : ICustomFunction<MultilineString, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.MultilineStringToStringFunctionWithSeparator;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, MultilineString multiline, string separator)
    {
        // The separator is checked first, so when both arguments are null the reported argument is
        // the separator.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(multiline);

        return multiline.ToSingleLineStringWithSeparator(separator);
    }
}
