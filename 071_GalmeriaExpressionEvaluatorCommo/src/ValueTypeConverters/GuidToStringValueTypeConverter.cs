/*
 * Formats a Guid in "D" form: 32 lowercase hex digits in hyphen-separated groups of 8-4-4-4-12.
 */
using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class GuidToStringValueTypeConverter : ValueTypeConverter<Guid, string>
{
    public override string Convert(ExpressionEvaluationContext context, Guid from)
    {
        return from.ToString("D");
    }
}
