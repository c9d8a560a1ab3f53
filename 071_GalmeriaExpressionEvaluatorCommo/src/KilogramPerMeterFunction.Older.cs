using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculates mass in kilograms per meter
/// </summary>
[CustomFunction]
public sealed class KilogramPerMeterFunction : ICustomFunction<double, KilogramPerMeter>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "KilogramPerMeter";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.KilogramPerMeterDescription;

    /// <summary>
    /// Calculates mass in kilograms per meter
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Value of kilogram per meter</param>
    /// <returns>Value of mass in kilograms per meter</returns>
    public KilogramPerMeter Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // The argument is already in kilograms per meter, so it is wrapped without scaling.
        return ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(value);
    }
}
