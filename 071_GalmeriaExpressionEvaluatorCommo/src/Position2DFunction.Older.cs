using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculating 2D point position
/// </summary>
[CustomFunction]
public sealed class Position2DFunction : ICustomFunction<Meter, Meter, Position2D>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Position";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.Position2DDescription;

    /// <summary>
    /// Calculating 2D point position
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="x">X coordinate</param>
    /// <param name="y">Y coordinate</param>
    /// <returns>2D point position</returns>
    public Position2D Evaluate(ExpressionEvaluationContext evaluationContext,
        Meter x,
        Meter y)
    {
        // Shares the name Position with the 3D function; the two are told apart by argument count.
        return new Position2D(x, y);
    }
}
