/*
 * Turns a list of Resistance values into one string. Each value is formatted by the same
 * ToStringFunctionForResistance with arg0, and the formatted parts are separated by the caller's
 * separator.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForResistance : ICustomFunction<IReadOnlyList<Resistance>, string, string, string>
{
    /// <summary>
    /// Expects the context, a Resistance and one string, which matches arg0 of the collection call.
    /// </summary>
    private readonly ICustomFunction<Resistance, string, string> _toStringFunction;

    public EnumerableToStringFunctionForResistance()
    {
        _toStringFunction = new ToStringFunctionForResistance();
    }

    public string Name => "ToString";

    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Resistance> collection, string separator, string arg0)
    {
        // All inputs, arg0 included, are checked up front; an empty list then returns "".
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);

        var stringBuilder = new StringBuilder();

        foreach (Resistance item in collection)
        {
            // Example: separator "-" with renderings "", "" and "7" gives "7", because the builder
            // stays empty until real text arrives.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0));
        }

        return stringBuilder.ToString();
    }
}
