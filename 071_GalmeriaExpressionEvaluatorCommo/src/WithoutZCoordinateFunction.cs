/*
 * Drops the Z coordinate of a 3D position and returns the resulting 2D position under the
 * expression name WithoutZ. The evaluation context is not used.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class WithoutZCoordinateFunction:
    ICustomFunction<Position3D, Position2D>
{
    public string Name => "WithoutZ";

    public string Description => Resources.Strings.WithoutZCoordinateDescription;

    public Position2D Evaluate(ExpressionEvaluationContext evaluationContext, Position3D arg1)
        => arg1.WithoutZCoordinate();
}
