using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for retrieving a connection point profile by name
/// </summary>
[CustomFunction]
public sealed class GetConnectionPointProfileFunction : ICustomFunction<string, ParametricGraphicState, PipeProfileType>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "GetConnectionPointProfile";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.GetConnectionPointProfile;

    /// <summary>
    /// Retrieves a connection point profile by name
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="name">Name of connection point</param>
    /// <param name="state">Parametric state of DTO</param>
    /// <returns>Profile of connection point</returns>
    public PipeProfileType Evaluate(
        ExpressionEvaluationContext evaluationContext,
        string name,
        ParametricGraphicState state)
    {
        // Both guards run before the lookup, so a null name or state throws an argument error
        // instead of failing inside the dictionary lookup.
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(state, nameof(state));

        // An unknown connection point name is not an error: the formula gets a circular profile
        // and evaluation continues.
        if (!state.ConnectionPoints.TryGetValue(name, out var connectionPoint))
        {
            // Default value
            return PipeProfileType.Circle;
        }

        // The profile is returned exactly as stored on the connection point, with no conversion.
        return connectionPoint.ProfileType;
    }
}
