/*
 * Combines a list of Money values into one string. Each value is formatted by a single
 * ToStringFunctionForMoney that takes no extra argument, and the outputs are joined with the
 * separator.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForMoney : ICustomFunction<IReadOnlyList<Money>, string, string>
{
    /// <summary>
    /// Takes only the context and the value, so Evaluate has no format argument to pass on.
    /// </summary>
    private readonly ICustomFunction<Money, string> _toStringFunction;

    public EnumerableToStringFunctionForMoney()
    {
        _toStringFunction = new ToStringFunctionForMoney();
    }

    public string Name => "ToString";

    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Money> collection, string separator)
    {
        // The checks run before the builder is created. For an empty list the result is an empty
        // string.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);

        var stringBuilder = new StringBuilder();

        foreach (Money item in collection)
        {
            // A first element that renders as "" leaves the builder empty, so the next element
            // gets no separator in front.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item));
        }

        return stringBuilder.ToString();
    }
}
