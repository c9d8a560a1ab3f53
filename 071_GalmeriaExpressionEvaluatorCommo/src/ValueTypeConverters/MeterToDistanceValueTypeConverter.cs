/*
 * Wraps a Meter in a Distance through Distance.CreateOrThrow with no checks here; DistanceToMeter
 * unwraps it again without any factory call.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MeterToDistanceValueTypeConverter : ValueTypeConverter<Meter, Distance>
{
    public override Distance Convert(ExpressionEvaluationContext context, Meter meter)
    {
        return Distance.CreateOrThrow(meter);
    }
}
