using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculates point of intersection two not parallel rays on plane
/// </summary>
[CustomFunction]
public class IntersectionForTwoNotParallelRaysOnPlaneFunction : ICustomFunction<Position3D, Vector3, Position3D, Vector3, Position3D>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "IntersectionForTwoNotParallelRaysOnPlane";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.IntersectionForTwoNotParallelRaysOnPlaneDescription;

    /// <summary>
    /// Calculates point of intersection two not parallel rays on plane
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="firstPoint">The starting point of first ray</param>
    /// <param name="firstDirection">The direction vector of first ray</param>
    /// <param name="secondPoint">The starting point of second ray</param>
    /// <param name="secondDirection">The direction vector of second ray</param>
    /// <returns>Point of intersection on plane</returns>
    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, Position3D firstPoint, Vector3 firstDirection, Position3D secondPoint, Vector3 secondDirection)
    {
        // The rays must not be parallel, as the function name states; the helper decides what
        // happens when they are.
        return PlaneGeometryHelper.GetSingleIntersectionPointForTwoRays(firstPoint, firstDirection, secondPoint, secondDirection);
    }
}
