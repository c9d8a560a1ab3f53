/*
 * Renders a list of Time values as a single string. Each value is formatted by one
 * ToStringFunctionForTime with the shared arg0, and the pieces are separated by the given
 * separator.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForTime : ICustomFunction<IReadOnlyList<Time>, string, string, string>
{
    /// <summary>
    /// Created in the constructor and reused, so no new formatter is built for each element.
    /// </summary>
    private readonly ICustomFunction<Time, string, string> _toStringFunction;

    public EnumerableToStringFunctionForTime()
    {
        _toStringFunction = new ToStringFunctionForTime();
    }

    public string Name => "ToString";

    /// <summary>
    /// Removes the shared ToString wording from the per-item description and wraps what remains in
    /// the collection template.
    /// </summary>
    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Time> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);

        var stringBuilder = new StringBuilder();

        foreach (Time item in collection)
        {
            // With separator ", " and renderings "a" and "b", the result is "a, b"; an empty list
            // returns "".
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0));
        }

        return stringBuilder.ToString();
    }
}
