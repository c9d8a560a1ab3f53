/*
 * Renders a calendar time interval as a month count for the expression function ToString. The only
 * accepted dimension is "m", compared ordinally and ignoring case, so "M" works too. Any other
 * text throws ArgumentException naming the type and the text given.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForCalendarTimeInterval : ICustomFunction<CalendarTimeInterval, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithParameterDescription("m");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, CalendarTimeInterval value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension);

        // The format keeps up to three decimals and drops trailing zeros, so 1.5 months prints
        // "1.5" and 2.0004 prints "2". The current culture supplies the decimal separator.
        return string.Equals(dimension, "m", StringComparison.OrdinalIgnoreCase)
            ? ValueObjectsAccess.Month.ValueInMonth(value.Month).ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(CalendarTimeInterval)} - {dimension}");
    }
}
