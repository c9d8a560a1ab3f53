/*
 * Fixes a publish strategy and a raise-executor strategy through type arguments, then returns a
 * router for subscriptions per object kind.
 */
using Galmeria.EventBroker;
using Galmeria.EventBroker.Strategies;
using Guard;

namespace Galmeria.ModelsRepository.Events;

public interface IConcurrentEventRouter
{
  IEventRouterStrategy With<TPublishStrategy, TRaiseExecutorStrategy>() where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
}
