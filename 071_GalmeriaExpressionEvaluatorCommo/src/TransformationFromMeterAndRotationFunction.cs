/*
 * Builds a transformation matrix from three metre coordinates and three angles. It creates Euler
 * angles from the angles, then attaches the coordinates as the translation.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromMeterAndRotationFunction :
    ICustomFunction<Meter, Meter, Meter, Angle, Angle, Angle, TransformationMatrix>
{
    public string Name => "TransformationFromMeterAndRotation";
    public string Description => Strings.TransformationFromMeterAndRotationDescription;

    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, Meter x, Meter y, Meter z, Angle xAngle, Angle yAngle,
        Angle zAngle)
    {
        // The three coordinates only become a Position3D here. They do not take part in building
        // the rotation.
        var position = new Position3D(x, y, z);
        // The angles are passed in x, y, z order to EulerAngles.From, and the position is applied
        // afterwards through WithTranslation.
        var matrixStruct = EulerAngles.From(xAngle, yAngle, zAngle)
            .WithTranslation(position);
        return matrixStruct;
    }
}
