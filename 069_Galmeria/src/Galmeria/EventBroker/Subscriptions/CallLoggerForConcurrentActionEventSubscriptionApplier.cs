/*
 * Logging wrapper around an action subscription applier. Each Subscribe call is logged at Debug
 * with its arguments and then forwarded unchanged to the wrapped applier. The call is timed with a
 * stopwatch and logged again with the elapsed milliseconds. A failure is logged as a warning and
 * rethrown, so callers see the same exception they would see without the wrapper.
 */
using System;
using System.Diagnostics;
using System.Text;
using Galmeria.Container;
using Galmeria.EventBroker;
using Galmeria.EventBroker.Subscriptions;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;


namespace Galmeria.EventBroker.Subscriptions;


[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentActionEventSubscriptionApplier :
    IConcurrentActionEventSubscriptionApplier
{
    private readonly IConcurrentActionEventSubscriptionApplier _value;
    private readonly ILogger _logger;


    internal CallLoggerForConcurrentActionEventSubscriptionApplier( IConcurrentActionEventSubscriptionApplier value, ILogger logger )
    {
        Guard.ThrowIf.Argument.IsNull( value, nameof( value ) );
        Guard.ThrowIf.Argument.IsNull( logger, nameof( logger ) );

        _logger = logger;
        _value = value;
    }


    public void Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>( ILifetime lifetime, Action<EventPack<TEventArgs>> action ) where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        // This name is fixed to the wrapped implementation and is logged whatever the runtime type
        // of _value is.
        var methodName = "Galmeria.EventBroker.Subscriptions.ConcurrentActionEventSubscriptionApplier.Subscribe";

        var arguments = new StringBuilder();
        // The interpolation calls ToString on lifetime and action, so the logged text is whatever
        // those types print.
        arguments.Append( $"Galmeria.Container.ILifetime lifetime = {lifetime} " );
        arguments.Append( $"System.Action<Galmeria.EventBroker.EventPack<TEventArgs>> action = {action} " );

        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );

        var sw = Stopwatch.StartNew();
        try
        {
            _value.Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>( lifetime, action );

            sw.Stop();

            _logger.Debug( "{MethodName} returns for {ElapsedTime} ms",methodName, sw.ElapsedMilliseconds );
        }
        catch( Exception ex )
        {
            _logger.Warning( "{MethodName} throws {@Exception}", methodName, ex );

            // A bare throw keeps the original stack trace after the warning is logged.
            throw;
        }
    }
}
