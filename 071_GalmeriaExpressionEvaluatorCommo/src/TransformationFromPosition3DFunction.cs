/*
 * Builds a transformation matrix that only translates. The origin is the given position and the
 * axes are the unit X, Y and Z axes, so nothing is rotated.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromPosition3DFunction:
    ICustomFunction<Position3D, TransformationMatrix>
{
    public string Name => "TransformationFromPosition";

    public string Description => Resources.Strings.TransformationFromPosition;

    public TransformationMatrix Evaluate(
        ExpressionEvaluationContext evaluationContext, Position3D position)
        => new(position, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
}
