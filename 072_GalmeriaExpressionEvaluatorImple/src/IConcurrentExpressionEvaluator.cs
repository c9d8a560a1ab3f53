using Galmeria.ExpressionEvaluator;
using Galmeria.Interceptors;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// This class represents a thread-safe evaluator for quick expressions without any conditions.
/// </summary>
[ConcurrentInterceptor]
internal interface IConcurrentExpressionEvaluator : IValueTypesExpressionEvaluator
{
    /// <summary>
    /// Returns whether the expression compiles for these input types and target type.
    /// </summary>
    bool TryCompile(string expression, ExpressionEvaluationContext evaluationContext, Type targetType);
}
