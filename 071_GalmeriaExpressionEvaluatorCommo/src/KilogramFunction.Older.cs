using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculates mass in kilograms
/// </summary>
[CustomFunction]
public sealed class KilogramFunction : ICustomFunction<double, Kilogram>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Kilogram";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.KilogramDescription;

    /// <summary>
    /// Calculates mass in kilograms
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Value of kilogram</param>
    /// <returns>Value of mass in kilograms</returns>
    public Kilogram Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // The argument is already in kilograms, so it is wrapped as a Kilogram without scaling.
        return ValueObjectsAccess.Kilogram.FromKilogram(value);
    }
}
