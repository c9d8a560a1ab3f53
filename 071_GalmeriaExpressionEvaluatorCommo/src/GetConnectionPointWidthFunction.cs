/*
 * Provides the expression function "GetConnectionPointWidth". It reads the width of a named
 * connection point from a ParametricGraphicState by looking the name up in ConnectionPoints. An
 * unknown name returns Length.Default instead of throwing.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;

/// <summary> Represents the function that allows to get connection point width. </summary>
[CustomFunction]
public sealed class GetConnectionPointWidthFunction : ICustomFunction<string, ParametricGraphicState, Length>
{
    public string Name => "GetConnectionPointWidth";
    public string Description => Strings.GetConnectionPointWidth;

    public Length Evaluate(ExpressionEvaluationContext evaluationContext, string name, ParametricGraphicState state)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(state);

        // Name matching follows the comparer of the ConnectionPoints dictionary. Null name and
        // state have already been rejected above.
        if (state.ConnectionPoints.TryGetValue(name, out ConnectionPointInfo info))
        {
            return info.Width;
        }
        else
        {
            return Length.Default;
        }
    }
}
