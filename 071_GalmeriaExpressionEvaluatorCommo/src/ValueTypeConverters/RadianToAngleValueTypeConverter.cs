/*
 * Builds an Angle straight from its constructor, unlike RadianToPrincipalAngle, which goes through
 * a CreateOrThrow factory.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class RadianToAngleValueTypeConverter : ValueTypeConverter<Radian, Angle>
{
    public override Angle Convert(ExpressionEvaluationContext context, Radian radian)
    {
        return new Angle(radian);
    }
}
