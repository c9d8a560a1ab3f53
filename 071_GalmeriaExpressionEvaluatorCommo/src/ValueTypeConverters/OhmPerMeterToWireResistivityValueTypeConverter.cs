/*
 * Lifts an SI OhmPerMeter quantity into the WireResistivity value object through
 * WireResistivity.CreateOrThrow, with no checks here; factory failures propagate.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class OhmPerMeterToWireResistivityValueTypeConverter : ValueTypeConverter<OhmPerMeter, WireResistivity>
{
    public override WireResistivity Convert(ExpressionEvaluationContext context, OhmPerMeter ohmPerMeter)
    {
        return WireResistivity.CreateOrThrow(ohmPerMeter);
    }
}
