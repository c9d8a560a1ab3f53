/*
 * Formats each Power in a list through one ToStringFunctionForPower, giving every element the same
 * context and arg0. The results are joined with the separator between them.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForPower : ICustomFunction<IReadOnlyList<Power>, string, string, string>
{
    /// <summary>
    /// Constructed once here and shared by all Evaluate calls on this object.
    /// </summary>
    private readonly ICustomFunction<Power, string, string> _toStringFunction;

    public EnumerableToStringFunctionForPower()
    {
        _toStringFunction = new ToStringFunctionForPower();
    }

    public string Name => "ToString";

    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Power> collection, string separator, string arg0)
    {
        // The checks come before the loop, so arg0 is checked even when no element would use it.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);

        var stringBuilder = new StringBuilder();

        foreach (Power item in collection)
        {
            // With separator " / " and renderings "a" and "b", the result is "a / b"; no separator
            // is added at the end.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0));
        }

        return stringBuilder.ToString();
    }
}
