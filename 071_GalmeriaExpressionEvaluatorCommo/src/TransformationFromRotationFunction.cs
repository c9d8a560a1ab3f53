/*
 * Turns three angles into a transformation matrix by first combining them into one EulerAngles
 * value.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromRotationFunction:
    ICustomFunction<Angle, Angle, Angle, TransformationMatrix>
{
    public string Name => "TransformationFromRotation";

    public string Description => Resources.Strings.TransformationFromRotation;

    public TransformationMatrix Evaluate(
        ExpressionEvaluationContext evaluationContext, Angle xAngle, Angle yAngle, Angle zAngle)
    {
        var euler = EulerAngles.From(xAngle, yAngle, zAngle);

        // An EulerAngles value is returned where a TransformationMatrix is declared, so this
        // relies on an implicit conversion between the two types.
        return euler;
    }
}
