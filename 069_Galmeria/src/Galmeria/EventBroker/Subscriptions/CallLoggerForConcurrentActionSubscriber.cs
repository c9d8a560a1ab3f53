/*
 * Logging wrapper around a typed subscriber. OnRaise logs the pack at Debug, forwards it to the
 * wrapped subscriber, and then logs the returned Task with the elapsed milliseconds. The Task is
 * returned without being awaited. So the timing covers only the synchronous part of OnRaise, and
 * only exceptions thrown before the Task comes back reach the warning log and the rethrow.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Text;
using Galmeria.EventBroker;
using Galmeria.EventBroker.Subscriptions;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;


namespace Galmeria.EventBroker.Subscriptions;


[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentActionSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> :
    IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> 
    where TEventArgs : EventArgs 
    where TPublishStrategy : class, IPublishStrategy 
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    private readonly IConcurrentEventSubscriber _valueAs_ConcurrentEventSubscriber;
    private readonly IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> _value;
    private readonly ILogger _logger;


    internal CallLoggerForConcurrentActionSubscriber( object value, ILogger logger )
    {
        Guard.ThrowIf.Argument.IsNull( value, nameof( value ) );
        Guard.ThrowIf.Argument.IsNull( logger, nameof( logger ) );

        _logger = logger;
        _valueAs_ConcurrentEventSubscriber = (IConcurrentEventSubscriber)value;
        // Both casts run at construction, so an object that does not implement these interfaces
        // fails here with InvalidCastException rather than on the first raise.
        _value = (IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>)value;
    }


    public Task OnRaise( EventPack<TEventArgs> pack )
    {
        var methodName = "Galmeria.EventBroker.Subscriptions.ConcurrentActionSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>.OnRaise";

        var arguments = new StringBuilder();
        arguments.Append( $"Galmeria.EventBroker.EventPack<TEventArgs> pack = {pack} " );

        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );

        var sw = Stopwatch.StartNew();
        try
        {
            var result = _value.OnRaise( pack );

            sw.Stop();

            // ReturnValue is the Task object itself, not the outcome of the handler.
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName, result, sw.ElapsedMilliseconds );

            return result;
        }
        catch( Exception ex )
        {
            _logger.Warning( "{MethodName} throws {@Exception}", methodName, ex );

            // The exception is rethrown with its original stack trace after logging.
            throw;
        }
    }
}
