/*
 * Produces one string from a list of Voltage values. A single ToStringFunctionForVoltage formats
 * every element with the caller's arg0, and the separator goes between consecutive outputs.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForVoltage : ICustomFunction<IReadOnlyList<Voltage>, string, string, string>
{
    private readonly ICustomFunction<Voltage, string, string> _toStringFunction;

    public EnumerableToStringFunctionForVoltage()
    {
        _toStringFunction = new ToStringFunctionForVoltage();
    }

    public string Name => "ToString";

    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Voltage> collection, string separator, string arg0)
    {
        // The checks come before the builder is made, so arg0 is checked even if the list is
        // empty.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);

        var stringBuilder = new StringBuilder();

        foreach (Voltage item in collection)
        {
            // Because this tests the builder's length, leading elements that render as "" add
            // neither text nor a separator.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            // Each call gets the same context and arg0, so all elements use one format.
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0));
        }

        return stringBuilder.ToString();
    }
}
