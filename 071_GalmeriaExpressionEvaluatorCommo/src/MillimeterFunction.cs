namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary> Represents the function that allows to get length in milimeters. </summary>
[CustomFunction]
public sealed class MillimeterFunction : ICustomFunction<double, Meter>
{
    public string Name => "Millimeter";

    public string Description => Strings.MillimeterDescription;

    /// <summary>
    /// The value is in millimeters and is stored as meters, so 250 gives 0.25 m.
    /// </summary>
    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        ValueObjectsAccess.Meter.FromMillimeter(value);
}
