/*
 * Formats a PositiveScalar as a double with up to three decimals and the shared pattern, so 2.0005
 * gives "2.001".
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PositiveScalarToStringValueTypeConverter : ValueTypeConverter<PositiveScalar, string>
{
    public override string Convert(ExpressionEvaluationContext context, PositiveScalar from)
    {
        return ((double)from).ToString("0.###;-0.###;0");
    }
}
