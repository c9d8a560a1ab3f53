/*
 * Widens a PrincipalAngle to a general Angle through that type's explicit cast, with no factory
 * call or checks here.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PrincipalAngleToAngleValueTypeConverter : ValueTypeConverter<PrincipalAngle, Angle>
{
    public override Angle Convert(ExpressionEvaluationContext context, PrincipalAngle angle)
    {
        return (Angle)angle;
    }
}
