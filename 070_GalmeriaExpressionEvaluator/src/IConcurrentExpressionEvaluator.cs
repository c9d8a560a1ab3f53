/*
 * Try-pattern contract for compiling or evaluating an expression against a context and target
 * type, and for getting its logical expression; the out values may be null on false.
 */
namespace Galmeria.ExpressionEvaluator;

public interface IConcurrentExpressionEvaluator
{
    bool TryCompile(string expression, ExpressionEvaluationContext evaluationContext, Type targetType);
    bool TryEvaluate(string expression, ExpressionEvaluationContext evaluationContext, Type targetType, [MaybeNullWhen(false)] out object result);
    bool TryGetLogicalExpression(string expression, [MaybeNullWhen(false)] out ILogicalExpression logicalExpression);
}
