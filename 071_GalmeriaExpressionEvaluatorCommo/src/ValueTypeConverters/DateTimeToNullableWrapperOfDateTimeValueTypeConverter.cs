/*
 * Wraps a DateTime in NullableWrapperOfStruct; the reverse converter in this folder reads it back
 * and falls back to the current time when the wrapper is empty.
 */
using System;
using Galmeria.CommonValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DateTimeToNullableWrapperOfDateTimeValueTypeConverter : ValueTypeConverter<DateTime, NullableWrapperOfStruct<DateTime>>
{
    public override NullableWrapperOfStruct<DateTime> Convert(ExpressionEvaluationContext context, DateTime from)
    {
        return new NullableWrapperOfStruct<DateTime>(from);
    }
}
