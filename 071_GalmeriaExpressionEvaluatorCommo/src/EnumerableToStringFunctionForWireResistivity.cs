/*
 * Turns a list of WireResistivity values into one string. Every element is formatted by one
 * ToStringFunctionForWireResistivity using arg0 and arg1, and the separator goes between formatted
 * elements.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForWireResistivity : ICustomFunction<IReadOnlyList<WireResistivity>, string, string, string, string>
{
    /// <summary>
    /// Takes two strings after the value, passed as arg0 and arg1 in that order.
    /// </summary>
    private readonly ICustomFunction<WireResistivity, string, string, string> _toStringFunction;

    public EnumerableToStringFunctionForWireResistivity()
    {
        _toStringFunction = new ToStringFunctionForWireResistivity();
    }

    public string Name => "ToString";

    /// <summary>
    /// Built by removing the shared ToString wording from the per-item description and passing the
    /// rest to the collection template.
    /// </summary>
    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<WireResistivity> collection, string separator, string arg0, string arg1)
    {
        // All five inputs are checked first, so arg1 is checked even for an empty list.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        Guard.ThrowIf.Argument.IsNull(arg1);

        var stringBuilder = new StringBuilder();

        foreach (WireResistivity item in collection)
        {
            // Leading elements that render as "" add no separator, since the builder is still
            // empty.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0, arg1));
        }

        return stringBuilder.ToString();
    }
}
