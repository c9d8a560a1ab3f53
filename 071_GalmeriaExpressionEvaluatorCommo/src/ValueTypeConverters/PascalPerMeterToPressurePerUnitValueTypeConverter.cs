/*
 * Turns a PascalPerMeter quantity into the PressurePerUnit value object through
 * PressurePerUnit.CreateOrThrow, with no checks of its own; whatever the factory rejects
 * propagates to evaluation.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.HVAC;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PascalPerMeterToPressurePerUnitValueTypeConverter : ValueTypeConverter<PascalPerMeter, PressurePerUnit>
{
    public override PressurePerUnit Convert(ExpressionEvaluationContext context, PascalPerMeter pascalPerMeter)
    {
        return PressurePerUnit.CreateOrThrow(pascalPerMeter);
    }
}
