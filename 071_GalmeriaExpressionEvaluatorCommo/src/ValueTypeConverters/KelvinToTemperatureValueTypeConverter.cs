/*
 * Lifts an SI Kelvin quantity into the Temperature value object via Temperature.CreateOrThrow,
 * doing no checks here; factory failures reach the caller.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class KelvinToTemperatureValueTypeConverter : ValueTypeConverter<Kelvin, Temperature>
{
    public override Temperature Convert(ExpressionEvaluationContext context, Kelvin kelvin)
    {
        return Temperature.CreateOrThrow(kelvin);
    }
}
