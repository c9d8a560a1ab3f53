/*
 * Subscribes a plain action for a given lifetime, where the action receives an EventPack of
 * TEventArgs and the other three type arguments pick topic and strategies.
 */
using Galmeria.Container;

using System;
using Galmeria.EventBroker;


namespace Galmeria.EventBroker.Subscriptions;


public interface IConcurrentActionEventSubscriptionApplier
{
    void Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>( ILifetime lifetime, Action<EventPack<TEventArgs>> action )
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
}
