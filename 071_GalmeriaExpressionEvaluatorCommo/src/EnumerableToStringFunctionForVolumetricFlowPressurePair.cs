/*
 * Combines a list of VolumetricFlowPressurePair values into one string. Each pair is formatted by
 * one shared ToStringFunctionForVolumetricFlowPressurePair with arg0, arg1 and arg2, and the
 * results are joined by the separator.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.HVAC.ValueObjects;

[CustomFunction]
public sealed class EnumerableToStringFunctionForVolumetricFlowPressurePair : ICustomFunction<IReadOnlyList<VolumetricFlowPressurePair>, string, string, string, string, string>
{
    /// <summary>
    /// Its three trailing string parameters line up with arg0, arg1 and arg2 of Evaluate below.
    /// </summary>
    private readonly ICustomFunction<VolumetricFlowPressurePair, string, string, string, string> _toStringFunction;

    public EnumerableToStringFunctionForVolumetricFlowPressurePair()
    {
        _toStringFunction = new ToStringFunctionForVolumetricFlowPressurePair();
    }

    public string Name => "ToString";

    /// <summary>
    /// The collection template receives the per-item description with the shared ToString wording
    /// removed.
    /// </summary>
    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<VolumetricFlowPressurePair> collection, string separator, string arg0, string arg1, string arg2)
    {
        // All six parameters are checked before the loop, whether or not the list has elements.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        Guard.ThrowIf.Argument.IsNull(arg1);
        Guard.ThrowIf.Argument.IsNull(arg2);

        var stringBuilder = new StringBuilder();

        foreach (VolumetricFlowPressurePair item in collection)
        {
            // Example with separator ";": renderings "p" and "q" give "p;q", and a single element
            // gives just its rendering.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0, arg1, arg2));
        }

        return stringBuilder.ToString();
    }
}
