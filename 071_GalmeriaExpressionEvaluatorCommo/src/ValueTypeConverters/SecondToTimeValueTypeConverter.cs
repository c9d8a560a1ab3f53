/*
 * Lifts an SI Second quantity into the Time value object through Time.CreateOrThrow, with no
 * checks here; factory failures propagate.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class SecondToTimeValueTypeConverter : ValueTypeConverter<Second, Time>
{
    public override Time Convert(ExpressionEvaluationContext context, Second second)
    {
        return Time.CreateOrThrow(second);
    }
}
