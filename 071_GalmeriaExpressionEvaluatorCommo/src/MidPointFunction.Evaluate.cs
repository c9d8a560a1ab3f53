/*
 * Returns the position halfway between two 3D positions by adding them and halving the sum.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.ValueObjects.Common;

public sealed partial class MidPointFunction
{
    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, Position3D first, Position3D second)
    {
        return (first + second) / 2;
    }
}
