/*
 * Wraps a Meter in a Length through Length.CreateOrThrow with no checks here; LengthToMeter reads
 * it back after a null check.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MeterToLengthValueTypeConverter : ValueTypeConverter<Meter, Length>
{
    public override Length Convert(ExpressionEvaluationContext context, Meter meter)
    {
        return Length.CreateOrThrow(meter);
    }
}
