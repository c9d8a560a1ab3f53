/*
 * Converts a ZeroToOneScalar to a plain double during expression evaluation by applying the
 * scalar's explicit cast.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class ZeroToOneScalarToDoubleValueTypeConverter : ValueTypeConverter<ZeroToOneScalar, double>
{
    /// <summary>
    /// The evaluation context is ignored; the result comes from the cast alone.
    /// </summary>
    public override double Convert(ExpressionEvaluationContext context, ZeroToOneScalar scalar)
            => (double)scalar;
}
