/*
 * Counts how many intervals of a given length are needed to cover a distance. It rounds up unless
 * the leftover length is negligible.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class IntervalsCountFunction : ICustomFunction<Distance, Length, int>
{
    public string Name => "IntervalsCount";

    public string Description => Strings.IntervalsCountDescription;

    public int Evaluate(ExpressionEvaluationContext evaluationContext, Distance totalDistance, Length intervalLength)
    {
        Guard.ThrowIf.Argument.IsNull(intervalLength);

        // The ratio as a double. Example: a 10 m distance with 3 m intervals gives 3.33.
        double intervalsCount = totalDistance / intervalLength;
        // The leftover length is the fractional part times the interval, here 0.33 × 3 = 1 m. It
        // counts as none only when it is below Length.MinValue.Meter.
        bool isTotalDistanceEvenlyDivisibleByIntervalLength = ((intervalsCount - Math.Floor(intervalsCount)) * intervalLength)
            .LessThan(Length.MinValue.Meter, Meter.Zero);

        // 10 m by 3 m gives 4. 10 m by 2.5 m gives exactly 4. A tiny overshoot such as 4.0000001
        // has a negligible leftover, so it floors to 4.
        return isTotalDistanceEvenlyDivisibleByIntervalLength ? (int)Math.Floor(intervalsCount) : (int)Math.Ceiling(intervalsCount);
    }
}
