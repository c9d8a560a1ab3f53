/*
 * Registered value-type converter that turns an Ampere quantity into an electrical Current value
 * object. It does not read the context, and any exception from Current.CreateOrThrow reaches the
 * caller.
 */
using Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
    [ValueTypeConverter]
    internal sealed class AmpereToCurrentValueTypeConverter : ValueTypeConverter<Common.InternationalSystemOfUnits.Ampere,
        Common.ValueObjects.Electricity.Current>
    {
        public override Common.ValueObjects.Electricity.Current Convert(ExpressionEvaluationContext context,
            Common.InternationalSystemOfUnits.Ampere ampere)
        {
            return Common.ValueObjects.Electricity.Current.CreateOrThrow(ampere);
        }
    }
}
