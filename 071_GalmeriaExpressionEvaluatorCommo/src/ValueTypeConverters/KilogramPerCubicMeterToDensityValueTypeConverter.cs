/*
 * Turns a KilogramPerCubicMeter quantity into the Density value object via Density.CreateOrThrow,
 * without validation of its own; any factory failure propagates to evaluation.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class KilogramPerCubicMeterToDensityValueTypeConverter : ValueTypeConverter<KilogramPerCubicMeter, Density>
{
    public override Density Convert(ExpressionEvaluationContext context, KilogramPerCubicMeter kilogramPerCubicMeter)
    {
        return Density.CreateOrThrow(kilogramPerCubicMeter);
    }
}
