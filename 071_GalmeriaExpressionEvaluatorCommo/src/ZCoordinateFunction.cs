/*
 * Exposes the Z coordinate of a 3D position to expressions as the function Z. It returns the
 * stored Meter value directly, with no conversion, and ignores the evaluation context.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ZCoordinateFunction:
    ICustomFunction<Position3D, Meter>
{
    public string Name => "Z";

    public string Description => Resources.Strings.ZCoordinateDescription;

    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, Position3D position)
        => position.Z;
}
