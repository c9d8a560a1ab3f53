/*
 * Provides the expression function "Kilogram". It takes a plain number and returns it as a
 * Kilogram value built by ValueObjectsAccess.Kilogram.FromKilogram, the same result type as the
 * Gram function.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary>
/// Represents the function that allows to get kilogram value.
/// </summary>
[CustomFunction]
public sealed class KilogramFunction : ICustomFunction<double, Kilogram>
{
    public string Name => "Kilogram";
    public string Description => Strings.KilogramDescription;

    public Kilogram Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        ValueObjectsAccess.Kilogram.FromKilogram(value);
}
