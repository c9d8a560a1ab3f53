/*
 * Provides the expression function "Meter". It wraps a plain number as a Meter through
 * ValueObjectsAccess.Meter.FromMeter, so the value can be passed to length functions such as
 * Maximum and Minimum.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;

/// <summary> Represents the length in meters. </summary>
[CustomFunction]
public sealed class MeterFunction : ICustomFunction<double, Meter>
{
    public string Name => "Meter";

    public string Description => Strings.MeterDescription;

    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, double value) => ValueObjectsAccess.Meter.FromMeter(value);
}
