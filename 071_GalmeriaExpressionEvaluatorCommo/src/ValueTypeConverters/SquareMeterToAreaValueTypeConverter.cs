/*
 * Lifts an SI SquareMeter quantity into the Area value object through Area.CreateOrThrow, adding
 * no checks; any factory failure reaches the caller.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class SquareMeterToAreaValueTypeConverter : ValueTypeConverter<SquareMeter, Area>
{
    public override Area Convert(ExpressionEvaluationContext context, SquareMeter squareMeter)
    {
        return Area.CreateOrThrow(squareMeter);
    }
}
