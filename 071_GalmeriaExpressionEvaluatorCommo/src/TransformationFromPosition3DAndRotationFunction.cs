/*
 * Builds a transformation matrix from a 3D position and three rotation angles. The position
 * becomes the origin, and the three axes come from the rotation.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromPosition3DAndRotationFunction:
    ICustomFunction<Position3D, Angle, Angle, Angle, TransformationMatrix>
{
    public string Name => "TransformationFromPositionAndRotation";

    public string Description => Resources.Strings.TransformationFromPositionAndRotation;

    public TransformationMatrix Evaluate(
        ExpressionEvaluationContext evaluationContext, Position3D position, Angle xAngle, Angle yAngle, Angle zAngle)
    {
        var rotation = EulerAngles.From(xAngle, yAngle, zAngle);

        // All three axes are read from the same EulerAngles value, so they describe one rotation.
        var (xAxis, yAxis, zAxis) =
            (rotation.XAxis(), rotation.YAxis(), rotation.ZAxis());

        return new(position, xAxis, yAxis, zAxis);
    }
}
