/*
 * Generic converter that gives an enum member's localized text; unlike the rest of this folder it
 * is public, carries no ValueTypeConverter attribute and creates a new localizer on every call.
 */
using System;
using Galmeria.Localization;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

public sealed class EnumToStringValueTypeConverter<T> : ValueTypeConverter<T, string> where T : struct, Enum
{
    public override string Convert(ExpressionEvaluationContext context, T from)
    {
        var converter = new ConcurrentLocalizedEnumConverter<T>();
        return converter.Convert(from);
    }
}
