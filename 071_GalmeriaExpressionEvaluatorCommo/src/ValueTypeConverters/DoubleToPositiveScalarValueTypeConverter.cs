/*
 * Creates a PositiveScalar from a double by delegating entirely to the ValueObjectsAccess factory;
 * this class does no range checks of its own.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DoubleToPositiveScalarValueTypeConverter : ValueTypeConverter<double, PositiveScalar>
{
    public override PositiveScalar Convert(ExpressionEvaluationContext context, double from)
    {
        return ValueObjectsAccess.PositiveScalar.CreateOrThrow(from);
    }
}
