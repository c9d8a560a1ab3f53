/*
 * Provides the five-argument expression function "IntersectionForTwoNotParallelRaysOnPlane". It
 * takes two rays, each given as an origin point and a direction vector, and returns their single
 * intersection point as computed by PlaneGeometryHelper.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry;

/// <summary> Represents the function that allows to get intersection for not parallel rays. </summary>
[CustomFunction]
public class IntersectionForTwoNotParallelRaysOnPlaneFunction : ICustomFunction<Position3D, Vector3, Position3D,
    Vector3, Position3D>
{
    public string Name => "IntersectionForTwoNotParallelRaysOnPlane";
    public string Description => Strings.IntersectionForTwoNotParallelRaysOnPlaneDescription;

    /// <summary>
    /// The helper receives the arguments in the same order the function declares them: first point,
    /// first direction, second point, second direction.
    /// </summary>
    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext,
        Position3D firstPoint,
        Vector3 firstDirection,
        Position3D secondPoint,
        Vector3 secondDirection) =>
        PlaneGeometryHelper.GetSingleIntersectionPointForTwoRays(firstPoint, firstDirection,
            secondPoint, secondDirection);
}
