/*
 * Reads a NonNegativeScalar back as a plain double through its explicit conversion, the inverse of
 * DoubleToNonNegativeScalar.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NonNegativeScalarToDoubleValueTypeConverter : ValueTypeConverter<NonNegativeScalar, double>
{
    public override double Convert(ExpressionEvaluationContext context, NonNegativeScalar scalar)
    {
        return (double)scalar;
    }
}
