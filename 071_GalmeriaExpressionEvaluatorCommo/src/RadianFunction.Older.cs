using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculates angle size in radians
/// </summary>
[CustomFunction]
public sealed class RadianFunction : ICustomFunction<double, Radian>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Radian";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.RadianDescription;

    /// <summary>
    /// Calculates angle size in radians
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Value of radian</param>
    /// <returns>Value of angle size in radians</returns>
    public Radian Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // The argument is already in radians, so it is wrapped without conversion.
        return ValueObjectsAccess.Radian.FromRadian(value);
    }
}
