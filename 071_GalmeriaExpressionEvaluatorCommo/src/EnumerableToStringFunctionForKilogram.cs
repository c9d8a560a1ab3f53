/*
 * Renders a list of Kilogram values as one string. Each element goes through the same
 * ToStringFunctionForKilogram with the caller's arg0, and the outputs are separated by the given
 * separator.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForKilogram : ICustomFunction<IReadOnlyList<Kilogram>, string, string, string>
{
    /// <summary>
    /// One instance per function object, created in the constructor; Evaluate never replaces it.
    /// </summary>
    private readonly ICustomFunction<Kilogram, string, string> _toStringFunction;

    public EnumerableToStringFunctionForKilogram()
    {
        _toStringFunction = new ToStringFunctionForKilogram();
    }

    public string Name => "ToString";

    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Kilogram> collection, string separator, string arg0)
    {
        // The checks come first and include arg0, so arg0 is checked even for an empty list.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);

        var stringBuilder = new StringBuilder();

        foreach (Kilogram item in collection)
        {
            // Text length, not the loop position, decides when a separator is added. Two elements
            // rendering "" and then "5" produce just "5".
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0));
        }

        return stringBuilder.ToString();
    }
}
