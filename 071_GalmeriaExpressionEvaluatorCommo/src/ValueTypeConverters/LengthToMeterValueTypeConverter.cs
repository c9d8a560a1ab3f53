/*
 * Returns the Meter held by a Length unchanged after rejecting null; unlike DistanceToMeter, the
 * argument is checked before Meter is read.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Guard;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class LengthToMeterValueTypeConverter : ValueTypeConverter<Length, Meter>
{
    public override Meter Convert(ExpressionEvaluationContext context, Length length)
    {
        ThrowIf.Argument.IsNull(length);

        return length.Meter;
    }
}
