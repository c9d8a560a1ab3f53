/*
 * Wraps another concurrent expression evaluator and logs the three methods it implements:
 * compiling, evaluating and getting a logical expression. Every method takes the same path. It
 * writes its input arguments as text at Debug and times the forwarded call with a Stopwatch. It
 * then writes the bool result with the elapsed whole milliseconds. An exception is written as a
 * Warning and rethrown unchanged. Out values, such as the evaluation result, pass straight from
 * the wrapped evaluator to the caller and are never logged.
 */
using System.Diagnostics;
using Galmeria.Interceptors;
using Galmeria.ExpressionEvaluator;
using Galmeria.Common.Logging;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Logs the calls to a thread-safe evaluator for quick expressions without any conditions.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentExpressionEvaluator : IConcurrentExpressionEvaluator
{       
    internal CallLoggerForConcurrentExpressionEvaluator(IConcurrentExpressionEvaluator value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _item0 = value;
    }
    public bool TryCompile(string expression, ExpressionEvaluationContext evaluationContext, Type targetType)
    {
        // Fixed name string, independent of the wrapped instance's actual type.
        var methodName = "Galmeria.ExpressionEvaluator.Implementation.ConcurrentExpressionEvaluator.TryCompile";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string expression = {expression} ");
        // Context and target type appear through their ToString, so the entry shows only what
        // those types print.
        stringBuilder.Append($"Galmeria.ExpressionEvaluator.ExpressionEvaluationContext evaluationContext = {evaluationContext} ");
        stringBuilder.Append($"System.Type targetType = {targetType} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = _item0.TryCompile(expression, evaluationContext, targetType);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            // Any exception inside the try takes this path, including one raised by the second
            // Debug entry after the wrapped call succeeded.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public bool TryEvaluate(string expression, ExpressionEvaluationContext evaluationContext, Type targetType, [MaybeNullWhen(false)] out object? result)
    {
        var methodName = "Galmeria.ExpressionEvaluator.Implementation.ConcurrentExpressionEvaluator.TryEvaluate";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string expression = {expression} ");
        stringBuilder.Append($"Galmeria.ExpressionEvaluator.ExpressionEvaluationContext evaluationContext = {evaluationContext} ");
        stringBuilder.Append($"System.Type targetType = {targetType} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();

        try
        {
            // result is assigned by the wrapped evaluator; only the bool and the timing reach the
            // log.
            var returnValue = _item0.TryEvaluate(expression, evaluationContext, targetType, out result);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public bool TryGetLogicalExpression(string expression, [MaybeNullWhen(false)] out ILogicalExpression? logicalExpression)
    {
        var methodName = "Galmeria.ExpressionEvaluator.Implementation.ConcurrentExpressionEvaluator.TryGetLogicalExpression";
        var stringBuilder = new StringBuilder();
        // Only the expression is logged, because logicalExpression is an out parameter with no
        // input value.
        stringBuilder.Append($"string expression = {expression} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = _item0.TryGetLogicalExpression(expression, out logicalExpression);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    private readonly ILogger _logger;
    /// <summary>
    /// Every call is forwarded to this wrapped evaluator.
    /// </summary>
    private readonly IConcurrentExpressionEvaluator _item0;
}
