/*
 * Registered converter from Angle to PrincipalAngle, built from the angle's radian value through
 * CreateOrThrow. It ignores the evaluation context, and any exception from the factory reaches the
 * caller.
 */
using Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
    [ValueTypeConverter]
    internal sealed class
        AngleToPrincipalAngleValueTypeConverter : ValueTypeConverter<Common.ValueObjects.Common.Angle,
            Common.ValueObjects.Common.PrincipalAngle>
    {
        public override Common.ValueObjects.Common.PrincipalAngle Convert(ExpressionEvaluationContext context,
            Common.ValueObjects.Common.Angle angle)
        {
            return Common.ValueObjects.Common.PrincipalAngle.CreateOrThrow(angle.Radian);
        }
    }
}
