/*
 * Moves a transformation matrix to the origin and keeps its orientation. The X, Y and Z axes are
 * copied from the input, and only the position is replaced by Position3D.Zero.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TranslateToZeroPositionFunction:
    ICustomFunction<TransformationMatrix, TransformationMatrix>
{
    public string Name => "TranslateToZeroPosition";

    public string Description => Resources.Strings.TranslateToZeroPositionDescription;

    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix value)
    {
        // The null check runs first because the axis calls below would otherwise be made on a null
        // matrix.
        Guard.ThrowIf.Argument.IsNull(value);

        var (zeroPosition, xAxis, yAxis, zAxis) =
           (Position3D.Zero, value.XAxis(), value.YAxis(), value.ZAxis());

        return new(zeroPosition, xAxis, yAxis, zAxis);
    }
}
