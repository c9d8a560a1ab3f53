using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class ZeroToOneScalarToStringValueTypeConverter : ValueTypeConverter<ZeroToOneScalar, string>
{
    public override string Convert(ExpressionEvaluationContext context, ZeroToOneScalar from)
        => ((double)from).ToString("0.###;-0.###;0");
}
