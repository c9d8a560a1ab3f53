/*
 * Joins a list of Luminance values into a single string. Each element is formatted by one
 * ToStringFunctionForLuminance using the caller's arg0 and arg1, and the separator goes between
 * the formatted pieces.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Lighting;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForLuminance : ICustomFunction<IReadOnlyList<Luminance>, string, string, string, string>
{
    /// <summary>
    /// Takes two string arguments after the value, which match arg0 and arg1 of the collection
    /// call.
    /// </summary>
    private readonly ICustomFunction<Luminance, string, string, string> _toStringFunction;

    public EnumerableToStringFunctionForLuminance()
    {
        _toStringFunction = new ToStringFunctionForLuminance();
    }

    public string Name => "ToString";

    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Luminance> collection, string separator, string arg0, string arg1)
    {
        // All five parameters are checked before output begins, including arg0 and arg1 when the
        // list is empty.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        Guard.ThrowIf.Argument.IsNull(arg1);

        var stringBuilder = new StringBuilder();

        foreach (Luminance item in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            // Both arguments are passed to every element in the same order, so all elements share
            // one format.
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0, arg1));
        }

        return stringBuilder.ToString();
    }
}
