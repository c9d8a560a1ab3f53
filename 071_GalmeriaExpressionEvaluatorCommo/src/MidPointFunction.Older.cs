using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for median calculation
/// </summary>
[CustomFunction]
public sealed class MidPointFunction : ICustomFunction<Position3D, Position3D, Position3D>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "MidPoint";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.MidPointDescription;
}
