/*
 * Builds a Distance from a Length's Meter part through Distance.CreateOrThrow after rejecting
 * null; DistanceToLength is the reverse path.
 */
using Galmeria.Common.ValueObjects.Common;
using Guard;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class LengthToDistanceValueTypeConverter : ValueTypeConverter<Length, Distance>
{
    public override Distance Convert(ExpressionEvaluationContext context, Length length)
    {
        ThrowIf.Argument.IsNull(length);

        return Distance.CreateOrThrow(length.Meter);
    }
}
