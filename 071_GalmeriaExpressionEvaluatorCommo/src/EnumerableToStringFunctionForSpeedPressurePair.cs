/*
 * Joins a list of SpeedPressurePair values into one string. One
 * ToStringFunctionForSpeedPressurePair formats each pair using the caller's arg0, arg1 and arg2,
 * and the separator goes between the results.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.HVAC.ValueObjects;

[CustomFunction]
public sealed class EnumerableToStringFunctionForSpeedPressurePair : ICustomFunction<IReadOnlyList<SpeedPressurePair>, string, string, string, string, string>
{
    /// <summary>
    /// Takes three string arguments after the pair, so the collection call takes those three plus
    /// the separator.
    /// </summary>
    private readonly ICustomFunction<SpeedPressurePair, string, string, string, string> _toStringFunction;

    public EnumerableToStringFunctionForSpeedPressurePair()
    {
        _toStringFunction = new ToStringFunctionForSpeedPressurePair();
    }

    public string Name => "ToString";

    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<SpeedPressurePair> collection, string separator, string arg0, string arg1, string arg2)
    {
        // Six checks run before output starts, so every argument is checked even for an empty
        // list.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        Guard.ThrowIf.Argument.IsNull(arg1);
        Guard.ThrowIf.Argument.IsNull(arg2);

        var stringBuilder = new StringBuilder();

        foreach (SpeedPressurePair item in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            // The three arguments are passed in the same order for every pair, giving all elements
            // one format.
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0, arg1, arg2));
        }

        return stringBuilder.ToString();
    }
}
