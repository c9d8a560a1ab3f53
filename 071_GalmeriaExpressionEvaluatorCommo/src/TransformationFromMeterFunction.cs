/*
 * Builds a transformation from three metre coordinates alone. The coordinates become the position,
 * and the axes are fixed to Vector3.XAxis, YAxis and ZAxis.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class TransformationFromMeterFunction : ICustomFunction<Meter, Meter, Meter, TransformationMatrix>
{
    public string Name => "TransformationFromMeter";
    public string Description => Strings.TransformationFromMeter;

    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, Meter x, Meter y, Meter z)
    {
        var position = new Position3D(x, y, z);
        // Because the axes are always the standard ones, only the position varies between results.
        return new TransformationMatrix(position, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
    }
}
