using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class VoltToVoltageValueTypeConverter : ValueTypeConverter<Volt, Voltage>
{
    public override Voltage Convert(ExpressionEvaluationContext context, Volt volt)
            => Voltage.CreateOrThrow(volt);
}
