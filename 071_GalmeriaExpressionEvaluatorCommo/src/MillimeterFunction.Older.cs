using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculates size in meters
/// </summary>
[CustomFunction]
public sealed class MillimeterFunction : ICustomFunction<double, Meter>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Millimeter";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.MillimeterDescription;

    /// <summary>
    /// Calculates size in meters
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Value of millimeter</param>
    /// <returns>Value of size in meters</returns>
    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // The argument is taken as millimeters and converted to meters, so 250 gives 0.25 m.
        return ValueObjectsAccess.Meter.FromMillimeter(value);
    }
}
