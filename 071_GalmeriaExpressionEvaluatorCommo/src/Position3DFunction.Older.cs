using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Calculating 3D point position
/// </summary>
[CustomFunction]
public sealed class Position3DFunction : ICustomFunction<Meter, Meter, Meter, Position3D>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Position";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.Position3DDescription;

    /// <summary>
    /// Calculating 3D point position
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="x">X coordinate</param>
    /// <param name="y">Y coordinate</param>
    /// <param name="z">Z coordinate</param>
    /// <returns>3D point position</returns>
    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext,
        Meter x,
        Meter y,
        Meter z)
    {
        // Shares the name Position with the 2D function; the three Meter arguments select this
        // overload.
        return new Position3D(x, y, z);
    }
}
