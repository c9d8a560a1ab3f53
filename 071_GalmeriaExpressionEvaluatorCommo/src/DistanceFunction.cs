/*
 * Provides the expression function "Distance". It takes two Position3D points and returns the
 * Distance between them, computed by Position3D.DistanceTo with the second point passed by
 * reference.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry;

[CustomFunction]
public sealed class DistanceFunction : ICustomFunction<Position3D, Position3D, Distance>
{
    public string Name => "Distance";

    public string Description => Strings.DistanceDescription;

    public Distance Evaluate(ExpressionEvaluationContext evaluationContext, Position3D first, Position3D second) =>
        first.DistanceTo(ref second);
}
