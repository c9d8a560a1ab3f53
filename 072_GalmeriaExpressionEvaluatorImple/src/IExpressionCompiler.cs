using NCalc;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents a compiler of the expression.
/// </summary>
internal interface IExpressionCompiler
{
    /// <summary>
    /// Compiles the expression.
    /// </summary>
    /// <param name="stateCreator">The method, which creates the method argument.</param>
    /// <param name="expression">The expression, which should be compiled.</param>
    /// <param name="compiledExpression">The result of compilation.</param>
    /// <returns>True if the expression has been compiled successfully, otherwise false.</returns>
    bool TryCompileExpression(Func<ExpressionEvaluationContext, object?> stateCreator, CustomConversionExpression expression, [MaybeNullWhen(false)] out ICompiledExpression? compiledExpression);
}
