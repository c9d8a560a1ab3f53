/*
 * Lifts an SI Pascal quantity into the Pressure value object through Pressure.CreateOrThrow, with
 * no checks here; failures from that factory propagate.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PascalToPressureValueTypeConverter : ValueTypeConverter<Pascal, Pressure>
{
    public override Pressure Convert(ExpressionEvaluationContext context, Pascal pascal)
    {
        return Pressure.CreateOrThrow(pascal);
    }
}
