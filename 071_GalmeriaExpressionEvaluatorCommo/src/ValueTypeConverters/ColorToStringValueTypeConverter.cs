/*
 * Builds the text form of a Color by passing its four channels and its by-layer flag, after a null
 * check, to a localized resource formatter.
 */
using System;
using Galmeria.CommonValueObjects;
using Guard;
using static Galmeria.ExpressionEvaluator.CommonFunctions.Resources.Strings;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class ColorToStringValueTypeConverter : ValueTypeConverter<Color, string>
{
    public override string Convert(ExpressionEvaluationContext context, Color from)
    {
        ThrowIf.Argument.IsNull(from);

        // Argument order is alpha, blue, by-layer text, green, red, and must stay aligned with the
        // parameters of ColorDescription.
        return ColorDescription(from.Alpha, from.Blue, BoolToStringConverter.Convert(from.IsByLayer), from.Green, from.Red);
    }
}
