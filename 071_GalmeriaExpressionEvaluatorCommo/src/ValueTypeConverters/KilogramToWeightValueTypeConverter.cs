/*
 * Lifts an SI Kilogram quantity into the Weight value object through Weight.CreateOrThrow, adding
 * no checks; failures in that factory propagate.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class KilogramToWeightValueTypeConverter : ValueTypeConverter<Kilogram, Weight>
{
    public override Weight Convert(ExpressionEvaluationContext context, Kilogram kilogram)
    {
        return Weight.CreateOrThrow(kilogram);
    }
}
