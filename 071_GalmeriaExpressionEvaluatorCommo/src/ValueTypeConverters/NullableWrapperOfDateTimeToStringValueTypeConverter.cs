/*
 * Formats a wrapped date as two-digit day, two-digit month and four-digit year joined by literal
 * dots; an empty wrapper gives an empty string rather than a date.
 */
using System;
using Galmeria.CommonValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NullableWrapperOfDateTimeToStringValueTypeConverter : ValueTypeConverter<NullableWrapperOfStruct<DateTime>, string>
{
    public override string Convert(ExpressionEvaluationContext context, NullableWrapperOfStruct<DateTime> from)
    {
        return from.Value?.ToString("dd.MM.yyyy") ?? string.Empty;
    }
}
