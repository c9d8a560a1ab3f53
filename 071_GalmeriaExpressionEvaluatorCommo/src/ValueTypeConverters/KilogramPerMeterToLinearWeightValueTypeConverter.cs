/*
 * Turns a KilogramPerMeter quantity into the LinearWeight value object via
 * LinearWeight.CreateOrThrow, with no checks here; whatever that factory rejects propagates to the
 * caller.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class KilogramPerMeterToLinearWeightValueTypeConverter : ValueTypeConverter<KilogramPerMeter, LinearWeight>
{
    public override LinearWeight Convert(ExpressionEvaluationContext context, KilogramPerMeter kilogramPerMeter)
    {
        return LinearWeight.CreateOrThrow(kilogramPerMeter);
    }
}
