using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Retrieves the min value
/// </summary>
[CustomFunction]
public sealed class MinimumFunction : ICustomFunction<Meter, Meter, Meter>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Minimum";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.MinimumDescription;

    /// <summary>
    /// Retrieves the min value
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="arg1">First argument</param>
    /// <param name="arg2">Second argument</param>
    /// <returns>Min value</returns>
    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, Meter arg1, Meter arg2)
    {
        // The comparison uses a zero tolerance. If the values are equal, arg2 is returned.
        return arg1.LessThan(arg2, Meter.Zero) ? arg1 : arg2;
    }
}
