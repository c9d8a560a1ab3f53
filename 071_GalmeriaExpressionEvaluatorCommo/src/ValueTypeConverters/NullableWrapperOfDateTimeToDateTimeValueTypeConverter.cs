/*
 * Unwraps a nullable-wrapped DateTime; an empty wrapper yields the local DateTime.Now at call
 * time, so repeated evaluations can return different results.
 */
using System;
using Galmeria.CommonValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NullableWrapperOfDateTimeToDateTimeValueTypeConverter : ValueTypeConverter<NullableWrapperOfStruct<DateTime>, DateTime>
{
    public override DateTime Convert(ExpressionEvaluationContext context, NullableWrapperOfStruct<DateTime> from)
    {
        return from.Value ?? DateTime.Now;
    }
}
