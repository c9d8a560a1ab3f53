using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class Vector3ToStringValueTypeConverter : ValueTypeConverter<Vector3, string>
{
    public override string Convert(ExpressionEvaluationContext context, Vector3 from)
            => $"X: {from.X.ToString("0.###;-0.###;0")}, Y: {from.Y.ToString("0.###;-0.###;0")}, Z: {from.Z.ToString("0.###;-0.###;0")}";
}
