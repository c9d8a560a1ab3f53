/*
 * Registered bool-to-string converter that returns the localized Yes or No text. It also meets the
 * validator's converter requirement for a one-argument bool ToString.
 */
using Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
    [ValueTypeConverter]
    internal sealed class BoolToStringValueTypeConverter : ValueTypeConverter<bool, string>
    {
        public override string Convert(ExpressionEvaluationContext context, bool from)
        {
            return BoolToStringConverter.Convert(from);
        }
    }
}
