/*
 * Wraps another compiled-expressions cache and logs every call made through it without changing
 * the results. Each method turns its input arguments into text and writes a Debug entry. It then
 * times the forwarded call with a Stopwatch and writes a second Debug entry with the elapsed whole
 * milliseconds, plus the bool result for the lookup. An exception from the wrapped cache is
 * written as a Warning and rethrown unchanged.
 */
using System.Diagnostics;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;

namespace Galmeria.ExpressionEvaluator.Implementation;
    
/// <summary>
/// Logs the calls to a thread-safe cache of compiled expressions.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCompiledExpressionsCache : IConcurrentCompiledExpressionsCache
{       
    internal CallLoggerForConcurrentCompiledExpressionsCache(IConcurrentCompiledExpressionsCache value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _item0 = value;
    }
    public void AddCompiledExpression(string expression, DependentTypes dependentTypes, ICompiledExpression compiledExpression)
    {
        // The method name is a fixed string, so it stays the same whichever implementation is
        // wrapped.
        var methodName = "Galmeria.ExpressionEvaluator.Implementation.ConcurrentCompiledExpressionsCache.AddCompiledExpression";
        // The argument text is built on every call, before the logger decides whether to write it;
        // a null expression shows as empty text in the interpolation.
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string expression = {expression} ");
        stringBuilder.Append($"Galmeria.ExpressionEvaluator.Implementation.DependentTypes dependentTypes = {dependentTypes} ");
        stringBuilder.Append($"Galmeria.ExpressionEvaluator.Implementation.ICompiledExpression compiledExpression = {compiledExpression} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        // Timing starts after the first entry is written, so the log call itself is not counted.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            _item0.AddCompiledExpression(expression, dependentTypes, compiledExpression);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number, so a call taking 0.8 ms logs 0.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare throw keeps the original stack trace; no elapsed time is logged on this path.
            throw;
        }
    }

    public bool TryGetCompiledExpression(string expression, DependentTypes dependentTypes, [MaybeNullWhen(false)] out ICompiledExpression? compiledExpression)
    {
        var methodName = "Galmeria.ExpressionEvaluator.Implementation.ConcurrentCompiledExpressionsCache.TryGetCompiledExpression";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string expression = {expression} ");
        stringBuilder.Append($"Galmeria.ExpressionEvaluator.Implementation.DependentTypes dependentTypes = {dependentTypes} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();

        try
        {
            // The found expression goes straight from the wrapped cache to the caller through the
            // out parameter and is not logged; only the bool is.
            var returnValue = _item0.TryGetCompiledExpression(expression, dependentTypes, out compiledExpression);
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
    private readonly IConcurrentCompiledExpressionsCache _item0;
}
