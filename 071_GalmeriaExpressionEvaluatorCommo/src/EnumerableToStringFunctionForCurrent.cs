/*
 * Formats every Current in a list through one ToStringFunctionForCurrent, passing the same context
 * and arg0 each time, and joins the pieces with the separator. An empty list yields an empty
 * string.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForCurrent : ICustomFunction<IReadOnlyList<Current>, string, string, string>
{
    private readonly ICustomFunction<Current, string, string> _toStringFunction;

    public EnumerableToStringFunctionForCurrent()
    {
        _toStringFunction = new ToStringFunctionForCurrent();
    }

    public string Name => "ToString";

    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Current> collection, string separator, string arg0)
    {
        // The checks run before the loop, so arg0 is checked even when the list has no elements.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);

        var stringBuilder = new StringBuilder();

        foreach (Current item in collection)
        {
            // Example with separator "; ": renderings "1", "2" and "3" give "1; 2; 3".
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            // The context and arg0 are passed on unchanged for every element, so all elements are
            // formatted the same way.
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0));
        }

        return stringBuilder.ToString();
    }
}
