namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;

/// <summary> Represents the function that allows to get connection point profile. </summary>
[CustomFunction]
public sealed class GetConnectionPointProfileFunction : ICustomFunction<string, ParametricGraphicState, PipeProfileType>
{
    public string Name => "GetConnectionPointProfile";
    public string Description => Strings.GetConnectionPointProfile;

    public PipeProfileType Evaluate(ExpressionEvaluationContext evaluationContext, string name, ParametricGraphicState state)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(state);

        // Looks up the connection point by exact name. A missing name gives Rect rather
        // than throwing.
        if (state.ConnectionPoints.TryGetValue(name, out ConnectionPointInfo info))
        {
            return info.ProfileType;
        }
        else
        {
            return PipeProfileType.Rect;
        }
    }
}
