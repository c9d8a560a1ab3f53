/*
 * Lifts an SI Lumen quantity into the LuminousFlux value object through
 * LuminousFlux.CreateOrThrow, adding no checks; factory failures propagate.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Lighting;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class LumenToLuminousFluxValueTypeConverter : ValueTypeConverter<Lumen, LuminousFlux>
{
    public override LuminousFlux Convert(ExpressionEvaluationContext context, Lumen lumen)
    {
        return LuminousFlux.CreateOrThrow(lumen);
    }
}
