using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculates mass in kilograms
/// </summary>
[CustomFunction]
public sealed class GramFunction : ICustomFunction<double, Kilogram>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Gram";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.GramDescription;

    /// <summary>
    /// Calculates mass in kilograms
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="value">Value of gram</param>
    /// <returns>Value of mass in kilograms</returns>
    public Kilogram Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        // The argument is taken as grams and converted to a kilogram value, so 1500 gives 1.5 kg.
        return ValueObjectsAccess.Kilogram.FromGram(value);
    }
}
