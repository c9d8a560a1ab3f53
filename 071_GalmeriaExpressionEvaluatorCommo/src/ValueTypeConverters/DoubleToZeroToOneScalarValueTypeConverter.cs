/*
 * Maps a raw double to a ZeroToOneScalar through the ValueObjectsAccess factory; Convert itself
 * makes no range checks and lets factory failures propagate.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DoubleToZeroToOneScalarValueTypeConverter : ValueTypeConverter<double, ZeroToOneScalar>
{
    public override ZeroToOneScalar Convert(ExpressionEvaluationContext context, double from)
    {
        return ValueObjectsAccess.ZeroToOneScalar.CreateOrThrow(from);
    }
}
