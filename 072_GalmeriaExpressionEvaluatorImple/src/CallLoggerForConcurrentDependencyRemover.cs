/*
 * Wraps another dependency remover and logs each CleanupDependencies call: the inputs at Debug,
 * then the returned string with the elapsed whole milliseconds. On an exception it writes a
 * Warning and rethrows. The cleaned list comes back through the out parameter untouched and is not
 * logged.
 */
using System.Diagnostics;
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;

namespace Galmeria.ExpressionEvaluator.Implementation;
    
/// <summary>
/// Logs the calls to a thread-safe dependency remover.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDependencyRemover : IConcurrentDependencyRemover
{
    internal CallLoggerForConcurrentDependencyRemover(IConcurrentDependencyRemover value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _item0 = value;
    }

    public string CleanupDependencies<TItem>(string expression, ConstantList<TItem> dependencies, out ConstantList<TItem> cleanedDependencies) where TItem : IEquatable<TItem>
    {
        var methodName = "Galmeria.ExpressionEvaluator.Implementation.ConcurrentDependencyRemover.CleanupDependencies";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string expression = {expression} ");
        // The list is rendered through its own ToString, whatever TItem is.
        stringBuilder.Append($"Galmeria.Collections.WriteProtected.Constant.List.ConstantList<TItem> dependencies = {dependencies} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        var stopwatch = Stopwatch.StartNew();

        try
        {
            // TItem is inferred from the arguments, and the wrapper repeats the IEquatable
            // constraint so the forwarded call compiles.
            var returnValue = _item0.CleanupDependencies(expression, dependencies, out cleanedDependencies);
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
    private readonly IConcurrentDependencyRemover _item0;
}
