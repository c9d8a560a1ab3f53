namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents a thread-safe cache of compiled expressions.
/// </summary>
internal interface IConcurrentCompiledExpressionsCache
{
    /// <summary>
    /// Entries are keyed by the expression text together with the dependent types.
    /// </summary>
    void AddCompiledExpression(string expression, DependentTypes dependentTypes, ICompiledExpression compiledExpression);

    /// <summary>
    /// A hit requires the same expression and equal dependent types, that is the same target type
    /// and the same parameter types in order.
    /// </summary>
    bool TryGetCompiledExpression(string expression, DependentTypes dependentTypes, [MaybeNullWhen(false)] out ICompiledExpression? compiledExpression);
}
