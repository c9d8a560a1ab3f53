/*
 * Attaches an untyped subscriber together with the lifetime it belongs to.
 */
using Galmeria.Container;


namespace Galmeria.EventBroker;


public interface ISubscriberPreparation
{
    void SetSubscriber( IConcurrentEventSubscriber subscriber, ILifetime lifetime );
}
