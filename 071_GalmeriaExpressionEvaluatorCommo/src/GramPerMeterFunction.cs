namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary> Represents the function that allows to get gram per meter value. </summary>
[CustomFunction]
public sealed class GramPerMeterFunction : ICustomFunction<double, KilogramPerMeter>
{
    public string Name => "GramPerMeter";
    public string Description => Strings.GramPerMeterDescription;

    /// <summary>
    /// The value is in grams per meter and is stored as kilograms per meter, so 250 gives 0.25.
    /// </summary>
    public KilogramPerMeter Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        ValueObjectsAccess.KilogramPerMeter.FromGramPerMeter(value);
}
