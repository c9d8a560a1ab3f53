/*
 * Registered converter from CandelaPerSquareMeter to the lighting Luminance value object through
 * Luminance.CreateOrThrow. It does not read the evaluation context, and any exception from the
 * factory reaches the caller uncaught.
 */
using Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
    [ValueTypeConverter]
    internal sealed class
        CandelaPerSquareMeterToLuminanceValueTypeConverter : ValueTypeConverter<
            Common.InternationalSystemOfUnits.CandelaPerSquareMeter, Common.ValueObjects.Lighting.Luminance>
    {
        public override Common.ValueObjects.Lighting.Luminance Convert(ExpressionEvaluationContext context,
            Common.InternationalSystemOfUnits.CandelaPerSquareMeter candelaPerSquareMeter)
        {
            return Common.ValueObjects.Lighting.Luminance.CreateOrThrow(candelaPerSquareMeter);
        }
    }
}
