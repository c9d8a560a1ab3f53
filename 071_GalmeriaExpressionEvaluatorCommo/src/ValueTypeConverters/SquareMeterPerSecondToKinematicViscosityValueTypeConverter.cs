/*
 * Lifts an SI SquareMeterPerSecond quantity into the KinematicViscosity value object through
 * KinematicViscosity.CreateOrThrow, doing no validation of its own; whatever that factory rejects
 * propagates to the evaluator.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.HVAC;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class SquareMeterPerSecondToKinematicViscosityValueTypeConverter : ValueTypeConverter<SquareMeterPerSecond, KinematicViscosity>
{
    public override KinematicViscosity Convert(ExpressionEvaluationContext context, SquareMeterPerSecond squareMeterPerSecond)
    {
        return KinematicViscosity.CreateOrThrow(squareMeterPerSecond);
    }
}
