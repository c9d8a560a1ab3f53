/*
 * Produces one string from a list of LuminousFlux values. Each value is formatted by a shared
 * ToStringFunctionForLuminousFlux with the caller's arg0, and the separator goes between the
 * results; an empty list gives "".
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Lighting;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForLuminousFlux : ICustomFunction<IReadOnlyList<LuminousFlux>, string, string, string>
{
    private readonly ICustomFunction<LuminousFlux, string, string> _toStringFunction;

    public EnumerableToStringFunctionForLuminousFlux()
    {
        _toStringFunction = new ToStringFunctionForLuminousFlux();
    }

    public string Name => "ToString";

    /// <summary>
    /// Built from the element function's description: the shared ToString text is removed and the
    /// remainder is passed to the collection template.
    /// </summary>
    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<LuminousFlux> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);

        var stringBuilder = new StringBuilder();

        foreach (LuminousFlux item in collection)
        {
            // Example with separator "|": renderings "x", "" and "y" give "x||y". The empty piece
            // still gets a separator because text already exists before it.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0));
        }

        return stringBuilder.ToString();
    }
}
