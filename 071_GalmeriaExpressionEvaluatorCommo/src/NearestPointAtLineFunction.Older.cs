using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for calculating nearest point at line
/// </summary>
[CustomFunction]
public sealed class NearestPointAtLineFunction : ICustomFunction<Position3D, Position3D, Vector3, Position3D>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "NearestPointAtLine";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.NearestPointAtLine;

    /// <summary>
    /// Calculate nearest point on line
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="target">Target point</param>
    /// <param name="pointOnLine">Start point on a line</param>
    /// <param name="direction">Direction vector</param>
    /// <returns>Nearest point</returns>
    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext,
        Position3D target,
        Position3D pointOnLine,
        Vector3 direction)
    {
        // The arguments are passed by reference to the extension method, so they must be local
        // copies rather than readonly values.
        return Position3DExtensions.NearestPointAtLine(ref target, ref pointOnLine, ref direction);
    }
}
