/*
 * Wraps a subscription preparer and forwards its single Prepare call. The component type is logged
 * at Debug before the call, and the returned list with the elapsed milliseconds after it. An
 * exception from Prepare is logged as a Warning and rethrown unchanged.
 */
using Galmeria.Common.Logging;
using System.Diagnostics;

#pragma warning disable CS9113
#pragma warning disable CS8669
#pragma warning disable CS0168

namespace Galmeria.EventBroker;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentEventSubscriptionPreparer : IConcurrentEventSubscriptionPreparer
{
    /// <summary>
    /// The inner object arrives already typed, so no cast can fail here.
    /// </summary>
    internal CallLoggerForConcurrentEventSubscriptionPreparer(IConcurrentEventSubscriptionPreparer __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public IReadOnlyList<ISubscriberPreparation>
        Prepare(Type componentType)
    {
        const string __methodName = "Galmeria.EventBroker.ConcurrentEventSubscriptionPreparer.Prepare";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"System.Type componentType = {componentType} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __invocationResult = __item0.Prepare(componentType);
            __stopwatch.Stop();
            
            // The preparation list is handed to the logger as a single value. The stopwatch was
            // stopped first, so the time spent logging is not counted.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invocationResult, __stopwatch.ElapsedMilliseconds);
            
            return __invocationResult;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
    private readonly ILogger _logger;

    private IConcurrentEventSubscriptionPreparer __item0 { get; }
}
