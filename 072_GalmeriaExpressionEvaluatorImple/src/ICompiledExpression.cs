namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents a result of the expression compilation.
/// </summary>
public interface ICompiledExpression
{
    /// <summary>
    /// Invokes the compiled expression.
    /// </summary>
    object? Invoke(ExpressionEvaluationContext evaluationContext);
}
