using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for retrieving a DTO surface area
/// </summary>
[CustomFunction]
public sealed class GetSurfaceAreaFunction : ICustomFunction<ParametricGraphicState, Area>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "GetSurfaceArea";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.GetSurfaceArea;

    /// <summary>
    /// Retrieves a DTO surface area
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="state">Parametric state of DTO</param>
    /// <returns>Surface area</returns>
    public Area Evaluate(
        ExpressionEvaluationContext evaluationContext,
        ParametricGraphicState state)
    {
        // A null state throws here; the area is read from the state and not recomputed.
        Guard.ThrowIf.Argument.IsNull(state, nameof(state));

        // The surface area is returned exactly as the state holds it.
        return state.SurfaceArea;
    }
}
