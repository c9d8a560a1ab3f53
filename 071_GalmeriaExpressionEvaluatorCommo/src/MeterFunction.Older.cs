using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculates size in meters
/// </summary>
[CustomFunction]
public sealed class MeterFunction : ICustomFunction<double, Meter>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Meter";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.MeterDescription;

    /// <summary>
    /// Calculates size in meters
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Value of meter</param>
    /// <returns>Value of size in meters</returns>
    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // The argument is already in meters, so it is wrapped without scaling.
        return ValueObjectsAccess.Meter.FromMeter(value);
    }
}
