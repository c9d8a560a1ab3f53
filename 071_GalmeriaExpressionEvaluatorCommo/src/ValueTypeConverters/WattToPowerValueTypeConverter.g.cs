using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class WattToPowerValueTypeConverter : ValueTypeConverter<Watt, Power>
{
    public override Power Convert(ExpressionEvaluationContext context, Watt watt)
            => Power.CreateOrThrow(watt);
}
