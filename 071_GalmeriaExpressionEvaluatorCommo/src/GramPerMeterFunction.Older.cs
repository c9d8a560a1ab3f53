using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculates mass in kilograms per meter
/// </summary>
[CustomFunction]
public sealed class GramPerMeterFunction : ICustomFunction<double, KilogramPerMeter>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "GramPerMeter";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.GramPerMeterDescription;

    /// <summary>
    /// Calculates mass in kilograms per meter
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Value of gram per meter</param>
    /// <returns>Value of mass in kilograms per meter</returns>
    public KilogramPerMeter Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // The argument is taken as grams per meter and converted to kilograms per meter, so 250
        // gives 0.25 kg/m.
        return ValueObjectsAccess.KilogramPerMeter.FromGramPerMeter(value);
    }
}
