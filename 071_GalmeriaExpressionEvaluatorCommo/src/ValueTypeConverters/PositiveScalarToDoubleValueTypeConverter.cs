/*
 * Reads a PositiveScalar back as a plain double through its explicit conversion, the inverse of
 * DoubleToPositiveScalar.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PositiveScalarToDoubleValueTypeConverter : ValueTypeConverter<PositiveScalar, double>
{
    public override double Convert(ExpressionEvaluationContext context, PositiveScalar scalar)
    {
        return (double)scalar;
    }
}
