/*
 * Handles component resolution for subscriber types in two steps, linked by the component context.
 * While a component is being prepared, its subscriber interfaces are turned into preparations and
 * stored under its context. When the instance is resolved, those preparations are taken out and
 * each one receives the instance and its lifetime. OnPreparing must therefore run before
 * OnResolving for the same context.
 */
using System.Collections.Concurrent;
using Galmeria.Container;

namespace Galmeria.EventBroker;

[ResolveReactor(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentEventSubscriberResolveReactor : ResolveReactor<IConcurrentEventSubscriber>
{
    private readonly IConcurrentEventSubscriptionPreparer _eventSubscriptionPreparer;

    /// <summary>
    /// Holds preparations between the two callbacks. Entries are removed only in OnResolving, so a
    /// context that is prepared but never resolved stays in the map.
    /// </summary>
    private readonly ConcurrentDictionary<IComponentContext, IReadOnlyList<ISubscriberPreparation>> _subscriberPreparations = new();

    public ConcurrentEventSubscriberResolveReactor(IConcurrentEventSubscriptionPreparer eventSubscriptionPreparer)
    {
        Guard.ThrowIf.Argument.IsNull(eventSubscriptionPreparer);

        _eventSubscriptionPreparer = eventSubscriptionPreparer;
    }

    /// <inheritdoc />
    public override void OnPreparing(IComponentContext context, Type componentType)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(componentType);

        IReadOnlyList<ISubscriberPreparation> subscriberPreparations = _eventSubscriptionPreparer.Prepare(componentType);

        // A second OnPreparing for a context that has not yet been resolved throws instead of
        // replacing the stored list. By this point Prepare has already created handles for that
        // second call.
        if (!_subscriberPreparations.TryAdd(context, subscriberPreparations))
        {
            throw new InvalidOperationException($"Subscriber with context {context} is already exsist");
        }
    }

    /// <inheritdoc />
    public override void OnResolving(IComponentContext context, ILifetime lifetime, IConcurrentEventSubscriber instance)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(instance);

        // TryRemove takes the list out, so each set of preparations is applied only once.
        if (!_subscriberPreparations.TryRemove(context, out IReadOnlyList<ISubscriberPreparation>? subscriberPreparations))
        {
            throw new InvalidOperationException($"Subscriber {instance} with context {context} is not prepared");
        }

        foreach (ISubscriberPreparation subscriberPreparation in subscriberPreparations)
        {
            subscriberPreparation.SetSubscriber(instance, lifetime);
        }
    }
}
