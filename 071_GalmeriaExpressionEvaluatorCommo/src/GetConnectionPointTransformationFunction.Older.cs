using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for retrieving a connection point transformation by name
/// </summary>
[CustomFunction]
public sealed class GetConnectionPointTransformationFunction : 
    ICustomFunction<string, ParametricGraphicState, TransformationMatrix>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "GetConnectionPointTransformation";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.GetConnectionPointTransformation;

    /// <summary>
    /// Retrieves a connection point transformation by name
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="name">Name of connection point</param>
    /// <param name="state">Parametric state of DTO</param>
    /// <returns>Transformation of connection point</returns>
    public TransformationMatrix Evaluate(
        ExpressionEvaluationContext evaluationContext,
        string name,
        ParametricGraphicState state)
    {
        // Both guards run before the lookup, so a null name or state throws an argument error
        // instead of failing inside the dictionary lookup.
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(state, nameof(state));

        // An unknown connection point name falls back to the identity transformation, so dependent
        // positions land at the part origin with no rotation.
        if (!state.ConnectionPoints.TryGetValue(name, out var connectionPoint))
        {
            // Default value
            return TransformationMatrix.Identity;
        }

        // The stored transformation is returned as is.
        return connectionPoint.Transformation;
    }
}
