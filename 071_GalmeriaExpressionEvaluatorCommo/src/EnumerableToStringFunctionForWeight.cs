/*
 * Joins a list of Weight values into one string. Each value is formatted by the same
 * ToStringFunctionForWeight with arg0, and the formatted pieces are separated by the caller's
 * separator.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForWeight : ICustomFunction<IReadOnlyList<Weight>, string, string, string>
{
    /// <summary>
    /// Created once per instance and used for every element in every call.
    /// </summary>
    private readonly ICustomFunction<Weight, string, string> _toStringFunction;

    public EnumerableToStringFunctionForWeight()
    {
        _toStringFunction = new ToStringFunctionForWeight();
    }

    public string Name => "ToString";

    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Weight> collection, string separator, string arg0)
    {
        // All four inputs are checked first; an empty non-null list then yields "".
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);

        var stringBuilder = new StringBuilder();

        foreach (Weight item in collection)
        {
            // The check is on text length, so "a", "" and "b" with separator "," yield "a,,b": the
            // empty piece still gets a separator.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0));
        }

        return stringBuilder.ToString();
    }
}
