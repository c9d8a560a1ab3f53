namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary> Represents the function that allows to get kilogram per meter value. </summary>
[CustomFunction]
public sealed class KilogramPerMeterFunction : ICustomFunction<double, KilogramPerMeter>
{
    public string Name => "KilogramPerMeter";
    public string Description => Strings.KilogramPerMeterDescription;

    /// <summary>
    /// The value is already in kilograms per meter.
    /// </summary>
    public KilogramPerMeter Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(value);
}
