/*
 * Rebuilds a Distance as a Length from its Meter part through Length.CreateOrThrow, so any
 * rejection by that factory propagates.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DistanceToLengthValueTypeConverter : ValueTypeConverter<Distance, Length>
{
    public override Length Convert(ExpressionEvaluationContext context, Distance distance)
    {
        return Length.CreateOrThrow(distance.Meter);
    }
}
