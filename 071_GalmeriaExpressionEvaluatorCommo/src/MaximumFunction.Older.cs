using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Retrieves the max value
/// </summary>
[CustomFunction]
public sealed class MaximumFunction : ICustomFunction<Meter, Meter, Meter>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Maximum";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.MaximumDescription;

    /// <summary>
    /// Retrieves the max value
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="arg1">First argument</param>
    /// <param name="arg2">Second argument</param>
    /// <returns>Max value</returns>
    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, Meter arg1, Meter arg2)
    {
        // The comparison uses a zero tolerance. If the values are equal, arg2 is returned.
        return arg1.GreaterThan(arg2, Meter.Zero) ? arg1 : arg2;
    }
}
