/*
 * Typed subscriber contract: OnRaise receives an EventPack of the subscriber's argument type and
 * returns a Task for the handling.
 */
using System;
using System.Threading.Tasks;


namespace Galmeria.EventBroker;


public interface IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : IConcurrentEventSubscriber
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    Task OnRaise( EventPack<TEventArgs> pack );
}
