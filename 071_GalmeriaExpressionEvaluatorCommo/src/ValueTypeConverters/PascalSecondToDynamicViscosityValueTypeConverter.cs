/*
 * Turns a PascalSecond quantity into the DynamicViscosity value object through
 * DynamicViscosity.CreateOrThrow, with no checks of its own; any failure from that factory
 * propagates to evaluation.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.HVAC;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class PascalSecondToDynamicViscosityValueTypeConverter : ValueTypeConverter<PascalSecond, DynamicViscosity>
{
    public override DynamicViscosity Convert(ExpressionEvaluationContext context, PascalSecond pascalSecond)
    {
        return DynamicViscosity.CreateOrThrow(pascalSecond);
    }
}
