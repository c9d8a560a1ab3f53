/*
 * Turns a custom enum value into its text and rejects any value missing from the valid values that
 * the evaluation context finds for it.
 */
using System.Linq;
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class CustomEnumValueToStringValueTypeConverter : ValueTypeConverter<CustomEnumValue, string>
{
    public override string Convert(ExpressionEvaluationContext evaluationContext, CustomEnumValue from)
    {
        ThrowIf.Argument.IsNull(evaluationContext);
        ThrowIf.Argument.IsNull(from);

        // Empty is answered first, so it becomes an empty string without any range lookup.
        if (from.Equals(CustomEnumValue.Empty))
        {
            return string.Empty;
        }

        // When the context finds no range, RangeValues.Empty stands in, so the membership check
        // below still runs on its values.
        var values = evaluationContext.GetCustomEnumRangeValidValuesByValue(from).ValueOrDefault(RangeValues.Empty).Values;
        if (values.Contains(from) == false)
        {
            // A non-empty value missing from the allowed values throws instead of returning its
            // text.
            throw CustomEnumHelper.NewValueOutOfRangeException(from);
        }

        return from.Value;
    }
}
