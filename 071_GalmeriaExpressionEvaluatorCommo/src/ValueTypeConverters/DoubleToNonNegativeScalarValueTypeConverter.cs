/*
 * Turns a raw double into a NonNegativeScalar through the ValueObjectsAccess factory, doing no
 * checks itself and leaving any validation of the double to that factory.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DoubleToNonNegativeScalarValueTypeConverter : ValueTypeConverter<double, NonNegativeScalar>
{
    public override NonNegativeScalar Convert(ExpressionEvaluationContext context, double from)
    {
        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(from);
    }
}
