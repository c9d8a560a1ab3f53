/*
 * Promotes an SI cubic-meters-per-second quantity to the VolumetricFlow value object via its
 * CreateOrThrow factory, with no checks here; failures from that factory reach the caller.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.HVAC;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class CubicMeterPerSecondToVolumetricFlowValueTypeConverter : ValueTypeConverter<CubicMeterPerSecond, VolumetricFlow>
{
    public override VolumetricFlow Convert(ExpressionEvaluationContext context, CubicMeterPerSecond cubicMeterPerSecond)
    {
        return VolumetricFlow.CreateOrThrow(cubicMeterPerSecond);
    }
}
