/*
 * Returns the Meter held by a Distance as it is, without validation or unit change;
 * MeterToDistance goes the other way through a factory.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DistanceToMeterValueTypeConverter : ValueTypeConverter<Distance, Meter>
{
    public override Meter Convert(ExpressionEvaluationContext context, Distance distance)
    {
        return distance.Meter;
    }
}
