/*
 * Formats a NonNegativeScalar as a double with up to three decimals and the same pattern as the
 * double converter, so 0.12345 gives "0.123".
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NonNegativeScalarToStringValueTypeConverter : ValueTypeConverter<NonNegativeScalar, string>
{
    public override string Convert(ExpressionEvaluationContext context, NonNegativeScalar from)
    {
        return ((double)from).ToString("0.###;-0.###;0");
    }
}
