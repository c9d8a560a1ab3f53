/*
 * Lifts an SI MeterPerSecond quantity into the Speed value object through Speed.CreateOrThrow,
 * with no checks here; any factory failure reaches the evaluator.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MeterPerSecondToSpeedValueTypeConverter : ValueTypeConverter<MeterPerSecond, Speed>
{
    public override Speed Convert(ExpressionEvaluationContext context, MeterPerSecond meterPerSecond)
    {
        return Speed.CreateOrThrow(meterPerSecond);
    }
}
