/*
 * Provides the expression function "Gram". It takes a plain number of grams and returns a Kilogram
 * value built by ValueObjectsAccess.Kilogram.FromGram, so masses given in grams and kilograms
 * share one type.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary>
/// Represents the function that allows to get gram value.
/// </summary>
[CustomFunction]
public sealed class GramFunction : ICustomFunction<double, Kilogram>
{
    public string Name => "Gram";
    public string Description => Strings.GramDescription;

    public Kilogram Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        ValueObjectsAccess.Kilogram.FromGram(value);
}
