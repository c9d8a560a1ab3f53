/*
 * Lifts a Month quantity into a CalendarTimeInterval through CalendarTimeInterval.CreateOrThrow,
 * adding no checks; whatever that factory rejects propagates to evaluation.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MonthToCalendarTimeIntervalValueTypeConverter : ValueTypeConverter<Month, CalendarTimeInterval>
{
    public override CalendarTimeInterval Convert(ExpressionEvaluationContext context, Month month)
    {
        return CalendarTimeInterval.CreateOrThrow(month);
    }
}
