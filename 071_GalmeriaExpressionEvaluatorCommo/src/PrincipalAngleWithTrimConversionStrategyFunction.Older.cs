using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Function for convert angle to principal angle with strategy trim
/// </summary>
[CustomFunction]
public sealed class PrincipalAngleWithTrimConversionStrategyFunction : ICustomFunction<Angle, PrincipalAngle>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "PrincipalAngleWithTrimConversionStrategy";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.PrincipalAngleWithTrimConversionStrategyDescription;

    /// <summary>
    /// Conversion angle to principal angle
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="angle">Angle</param>
    /// <returns>Principal angle</returns>
    public PrincipalAngle Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle)
    {
        // The Trim strategy decides how an angle outside the principal range is brought into it.
        return angle.ToPrincipalAngle(AngleConversionStrategy.Trim);
    }
}
