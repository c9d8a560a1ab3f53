/*
 * Internal broker contract that adds a two-step subscriber lifecycle to publishing: a typed handle
 * is prepared first and later passed back for asynchronous removal.
 */
using Galmeria.Container;
using System;
using System.Threading.Tasks;


namespace Galmeria.EventBroker;


internal interface IConcurrentEventBroker : IConcurrentEventPublisher
{
    /// <summary>
    /// Returns a handle keyed by all four type arguments, and removal takes a handle with the same
    /// four.
    /// </summary>
    ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>() 
        where TEventArgs : EventArgs 
        where TPublishStrategy : class, IPublishStrategy 
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
    
    Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>( ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle ) 
        where TEventArgs : EventArgs 
        where TPublishStrategy : class, IPublishStrategy 
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
}
