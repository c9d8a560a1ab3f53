using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Returns the value of Pi
/// </summary>
[CustomFunction]
public sealed class PiFunction : ICustomFunction<double>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Pi";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.PiFunctionDescription;

    /// <inheritdoc />
    public double Evaluate(ExpressionEvaluationContext evaluationContext)
    {
        // Takes no arguments and always returns Math.PI.
        return Math.PI;
    }
}
