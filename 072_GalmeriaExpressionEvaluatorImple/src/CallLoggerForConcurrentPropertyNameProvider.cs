/*
 * Wraps another property-name provider and logs each GetPropertyName call. The index and the call
 * start go to Debug, followed by the returned name with the elapsed whole milliseconds. An
 * exception is written as a Warning and rethrown.
 */
using System.Diagnostics;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;

namespace Galmeria.ExpressionEvaluator.Implementation;
    
/// <summary>
/// Logs the calls to a thread-safe generator of names for runtime generated properties.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPropertyNameProvider : IConcurrentPropertyNameProvider
{
    internal CallLoggerForConcurrentPropertyNameProvider(IConcurrentPropertyNameProvider value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _item0 = value;
    }

    public string GetPropertyName(int index)
    {
        var methodName = "Galmeria.ExpressionEvaluator.Implementation.ConcurrentPropertyNameProvider.GetPropertyName";
        var stringBuilder = new StringBuilder();
        // For index 3 the argument text reads "int index = 3 ".
        stringBuilder.Append($"int index = {index} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();

        try
        {
            // The name comes from the wrapped provider and is returned unchanged.
            var returnValue = _item0.GetPropertyName(index);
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
    private readonly IConcurrentPropertyNameProvider _item0;
}
