/*
 * Turns a Radian into a PrincipalAngle through PrincipalAngle.CreateOrThrow, so any rejection by
 * that factory propagates; PrincipalAngleToAngle widens the result again.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class RadianToPrincipalAngleValueTypeConverter : ValueTypeConverter<Radian, PrincipalAngle>
{
    public override PrincipalAngle Convert(ExpressionEvaluationContext context, Radian radian)
    {
        return PrincipalAngle.CreateOrThrow(radian);
    }
}
