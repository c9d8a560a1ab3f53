using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for rotate on half pi around Z axis
/// </summary>
[CustomFunction]
public sealed class RotateOnHalfPiAroundZAxisFunction : ICustomFunction<TransformationMatrix>
{
    /// <summary>
    /// Target transformation
    /// </summary>
    private static readonly TransformationMatrix TargetTransformation =
        TransformationMatrix.Identity.RotateCoordinateSystem(Vector3.ZAxis, Angle.HalfPi);

    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "RotateOnHalfPiAroundZAxis";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.RotateOnHalfPiAroundZAxisDescription;

    /// <summary>
    /// Rotate on half PI around Z axis
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <returns>Transformation</returns>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext)
    {
        // The rotation is built once in a static field and the same instance is returned on every
        // call.
        return TargetTransformation;
    }
}
