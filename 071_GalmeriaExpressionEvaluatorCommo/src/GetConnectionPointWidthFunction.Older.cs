using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for retrieving a connection point width by name
/// </summary>
[CustomFunction]
public sealed class GetConnectionPointWidthFunction : ICustomFunction<string, ParametricGraphicState, Length>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "GetConnectionPointWidth";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.GetConnectionPointWidth;

    /// <summary>
    /// Retrieves a connection point width by name
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="name">Name of connection point</param>
    /// <param name="state">Parametric state of DTO</param>
    /// <returns>Width of connection point</returns>
    public Length Evaluate(
        ExpressionEvaluationContext evaluationContext,
        string name,
        ParametricGraphicState state)
    {
        // Both guards run before the lookup, so a null name or state throws an argument error
        // instead of failing inside the dictionary lookup.
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(state, nameof(state));

        // An unknown connection point name yields Length.Default instead of an error, so formulas
        // using the width keep evaluating.
        if (!state.ConnectionPoints.TryGetValue(name, out var connectionPoint))
        {
            // Default value
            return Length.Default;
        }

        return connectionPoint.Width;
    }
}
