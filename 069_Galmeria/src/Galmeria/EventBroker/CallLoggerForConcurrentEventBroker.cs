/*
 * Wraps one object that implements the concurrent broker, publisher and disposable contracts, and
 * forwards every call to it unchanged while logging around the call. Each method first turns its
 * arguments into text and logs a Debug entry with the method name. It then starts a Stopwatch,
 * calls the wrapped object, and logs the result, if there is one, with the elapsed milliseconds.
 * If the inner call throws, a Warning with the exception is logged and the exception is rethrown,
 * so callers see the same failure as without the wrapper.
 */
using Galmeria.Common.Logging;
using System.Diagnostics;

#pragma warning disable CS9113
#pragma warning disable CS8669
#pragma warning disable CS0168

namespace Galmeria.EventBroker;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentEventBroker : IConcurrentEventBroker, IConcurrentEventPublisher, IDisposable
{
    /// <summary>
    /// The same object is cast to all three interfaces at construction. An object that lacks any
    /// one of them fails here with InvalidCastException, not on the first call.
    /// </summary>
    internal CallLoggerForConcurrentEventBroker(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IConcurrentEventBroker)__value;
        __item1 = (IConcurrentEventPublisher)__value;
        __item2 = (IDisposable)__value;
    }

    /// <summary>
    /// This method has no parameters, so nothing is appended to the argument text. The returned
    /// handle itself is passed to the logger as the return value.
    /// </summary>
    public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
        PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        const string __methodName = "Galmeria.EventBroker.ConcurrentEventBroker.PrepareSubscriber";
        var __sb = new System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        // The Stopwatch starts after the entry log, so the elapsed time covers only the wrapped
        // call. It is stopped before the result is logged, and no elapsed time is reported when
        // the call throws.
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __invocationResult = __item0.PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();
            __stopwatch.Stop();
            
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invocationResult, __stopwatch.ElapsedMilliseconds);
            
            return __invocationResult;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The wrapped call returns a Task, so the timing and the catch cover only the synchronous
    /// part, up to the point where the Task is handed back. Time spent waiting for the removal is
    /// not measured, and a fault stored in the returned Task is not logged here.
    /// </summary>
    public Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        const string __methodName = "Galmeria.EventBroker.ConcurrentEventBroker.RemoveSubscriberAsync";
        var __sb = new System.Text.StringBuilder();
        // The handle is formatted through string interpolation, that is, through its ToString. A
        // null handle is still formatted and logged before the wrapped broker sees it.
        __sb.Append($"Galmeria.EventBroker.ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle = {subscriberHandle} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __invocationResult = __item0.RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(subscriberHandle);
            __stopwatch.Stop();
            
            // ReturnValue here is the Task object itself, not the outcome of the removal.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invocationResult, __stopwatch.ElapsedMilliseconds);
            
            return __invocationResult;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public void Publish(Type targetType, EventArgs args)
    {
        const string __methodName = "Galmeria.EventBroker.ConcurrentEventBroker.Publish";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"System.Type targetType = {targetType} ");
        __sb.Append($"System.EventArgs args = {args} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item1.Publish(targetType, args);
            __stopwatch.Stop();
            
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            
            return;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
    {
        const string __methodName = "Galmeria.EventBroker.ConcurrentEventBroker.Publish";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"System.Type targetType = {targetType} ");
        // The list is interpolated as one object, not element by element, so what appears in the
        // log depends on the list's own ToString.
        __sb.Append($"System.Collections.Generic.IReadOnlyList<System.EventArgs> argsList = {argsList} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item1.Publish(targetType, argsList);
            __stopwatch.Stop();
            
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            
            return;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Disposing the wrapped object follows the same log, time and rethrow path, so a failing
    /// Dispose is logged and still reaches the caller.
    /// </summary>
    public void Dispose()
    {
        const string __methodName = "Galmeria.EventBroker.ConcurrentEventBroker.Dispose";
        var __sb = new System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item2.Dispose();
            __stopwatch.Stop();
            
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            
            return;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
    private readonly ILogger _logger;

    /// <summary>
    /// __item0, __item1 and __item2 all refer to the constructor's single object seen through
    /// different interfaces. Each forwarding method uses the one that declares it.
    /// </summary>
    private IConcurrentEventBroker __item0 { get; }
    private IConcurrentEventPublisher __item1 { get; }
    private IDisposable __item2 { get; }
}
