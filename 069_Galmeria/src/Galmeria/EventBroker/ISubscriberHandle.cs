/*
 * Typed handle for a prepared subscription. The subscriber is attached later through
 * SetSubscriber, and its parameter carries the same four type arguments as the handle.
 */
using System;


namespace Galmeria.EventBroker;


public interface ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : ISubscriberHandle
    where TEventArgs : EventArgs 
    where TPublishStrategy : class, IPublishStrategy 
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    void SetSubscriber( IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriber );
}

/// <summary>
/// Untyped handle of a prepared subscription.
/// </summary>
public interface ISubscriberHandle
{
}
