using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for calculating intervals count
/// </summary>
[CustomFunction]
public sealed class IntervalsCountFunction : ICustomFunction<Distance, Length, int>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "IntervalsCount";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.IntervalsCountDescription;

    /// <summary>
    /// Calculate intervals count
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="totalDistance">Total distance of trace</param>
    /// <param name="intervalLength">Interval length</param>
    /// <returns>Intervals count</returns>
    public int Evaluate(ExpressionEvaluationContext evaluationContext, Distance totalDistance, Length intervalLength)
    {
        // Only the interval length is null-checked, because it is both the divisor and the factor
        // for the remainder.
        Guard.ThrowIf.Argument.IsNull(intervalLength, nameof(intervalLength));

        // The quotient is a count of whole and partial intervals, for example 10 m / 3 m = 3.333.
        var distance = totalDistance / (Distance)intervalLength;

        // The fractional part is turned back into a length: 0.333 × 3 m = 1 m left over.
        var remainder = ((double)distance - Math.Floor((double)distance)) * intervalLength;

        // A leftover at least Length.MinValue long needs one more interval. Smaller leftovers,
        // such as those from floating-point division, do not add one.
        if (!remainder.LessThan(Length.MinValue.Meter, Meter.Zero))
        {
            // 10 m at 3 m: the 1 m leftover counts, so the result is 4.
            return (int)Math.Ceiling((double)distance);
        }

        // 9 m at 3 m: the leftover is about 0, so the result stays 3 and no empty extra interval
        // is added.
        return (int)Math.Floor((double)distance);
    }
}
