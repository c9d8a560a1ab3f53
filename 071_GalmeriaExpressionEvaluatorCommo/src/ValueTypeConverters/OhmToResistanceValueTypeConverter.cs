/*
 * Lifts an SI Ohm quantity into the Resistance value object through Resistance.CreateOrThrow,
 * adding no validation; any factory failure reaches the caller.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class OhmToResistanceValueTypeConverter : ValueTypeConverter<Ohm, Resistance>
{
    public override Resistance Convert(ExpressionEvaluationContext context, Ohm ohm)
    {
        return Resistance.CreateOrThrow(ohm);
    }
}
