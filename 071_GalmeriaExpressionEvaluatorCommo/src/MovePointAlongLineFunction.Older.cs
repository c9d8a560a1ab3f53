using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for moving a point along a vector
/// </summary>
[CustomFunction]
public sealed class MovePointAlongLineFunction : ICustomFunction<Position3D, Vector3, Distance, Position3D>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "MovePointAlongLine";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.MovePointAlongLineDescription;
}
