/*
 * Builds a transformation matrix directly from a position and three caller-supplied axis vectors.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromPosition3DAndAxesFunction : ICustomFunction<Position3D, Vector3, Vector3, Vector3, TransformationMatrix>
{
    public string Name => "TransformationFromPositionAndAxes";
    public string Description => Strings.TransformationFromPositionAndAxesDescription;

    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, Position3D position, Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
    {
        // The vectors go to the constructor exactly as given. This method does not check their
        // length or whether they are perpendicular.
        return new TransformationMatrix(position, xAxis, yAxis, zAxis);
    }
}
