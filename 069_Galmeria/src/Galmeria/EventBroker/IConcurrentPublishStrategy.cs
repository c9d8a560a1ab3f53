/*
 * Strategy contract with the same operations as the broker: publishing one or many event arguments
 * for a target type, preparing a typed subscriber handle, and removing that handle asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Galmeria.EventBroker;


public interface IConcurrentPublishStrategy
{
    void Publish( Type targetType, IReadOnlyList<EventArgs> argsList );
    void Publish( Type targetType, EventArgs args );

    ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>() 
        where TEventArgs : EventArgs 
        where TPublishStrategy : class, IPublishStrategy 
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;

    /// <summary>
    /// Removal takes the handle that PrepareSubscriber returned for the same four type arguments.
    /// </summary>
    Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>( ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle ) 
        where TEventArgs : EventArgs 
        where TPublishStrategy : class, IPublishStrategy 
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
}
