/*
 * Provides the expression function "GetConnectionPointTransformation". It looks a connection point
 * up by name in the state's ConnectionPoints and returns its transformation matrix. It uses the
 * same lookup as the height and width functions.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;

/// <summary> Represents the function that allows to get connection point transformation. </summary>
[CustomFunction]
public sealed class GetConnectionPointTransformationFunction : ICustomFunction<string, ParametricGraphicState, TransformationMatrix>
{
    public string Name => "GetConnectionPointTransformation";
    public string Description => Strings.GetConnectionPointTransformation;

    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, string name, ParametricGraphicState state)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(state);

        if (state.ConnectionPoints.TryGetValue(name, out ConnectionPointInfo info))
        {
            return info.Transformation;
        }
        else
        {
            // An unknown name yields the identity matrix, so anything composed with the result
            // stays unchanged rather than failing.
            return TransformationMatrix.Identity;
        }
    }
}
