/*
 * Turns a component type into one subscription preparation for each closed
 * IConcurrentEventSubscriber<,,,> interface that it implements. For each interface, reflection
 * closes the private generic PrepareSubscriber over that interface's four type arguments and calls
 * it. That method asks the broker for a handle and pairs the handle with the broker in a
 * SubscriberPreparation. The handles therefore exist before any subscriber instance does; the
 * instance is attached later through SetSubscriber.
 */
using System.Reflection;

namespace Galmeria.EventBroker;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentEventSubscriptionPreparer : IConcurrentEventSubscriptionPreparer
{
    private readonly IConcurrentEventBroker _eventBroker;

    public ConcurrentEventSubscriptionPreparer(IConcurrentEventBroker eventBroker)
    {
        Guard.ThrowIf.Argument.IsNull(eventBroker);

        _eventBroker = eventBroker;
    }

    /// <inheritdoc />
    public IReadOnlyList<ISubscriberPreparation> Prepare(Type componentType)
    {
        Guard.ThrowIf.Argument.IsNull(componentType);

        var result = new List<ISubscriberPreparation>();

        // A type with no matching interface yields an empty list. A type that implements the
        // interface with two different sets of arguments yields two preparations, each with its
        // own handle.
        foreach (Type subscriberInterface in GetSubscriberInterfaces(componentType))
        {
            // The call goes through reflection, so an exception thrown inside PrepareSubscriber
            // reaches the caller wrapped in TargetInvocationException.
            object? invokeResult = MakeSubscriberMethod(subscriberInterface, PrepareSubscriberMethodInfo)
                .Invoke(this, Array.Empty<object>());

            Guard.ThrowIf.Variable.IsNull(invokeResult);

            result.Add((ISubscriberPreparation)invokeResult);
        }

        return result;
    }

    #region Helpers

    /// <summary>
    /// The lookup runs once for the type. It needs BindingFlags.NonPublic because PrepareSubscriber
    /// is private, and if it fails it throws during static initialization.
    /// </summary>
    private static readonly MethodInfo PrepareSubscriberMethodInfo =
        typeof(ConcurrentEventSubscriptionPreparer).GetMethod(nameof(PrepareSubscriber), BindingFlags.Instance | BindingFlags.NonPublic) ??
        throw new NullReferenceException(nameof(PrepareSubscriberMethodInfo));

    private ISubscriberPreparation PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>() where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
            subscriberHandle = _eventBroker.PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();

        return new SubscriberPreparation<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(_eventBroker, subscriberHandle);
    }

    private static IReadOnlyList<Type> GetSubscriberInterfaces(Type type)
    {
        // Only closed constructions of the four-parameter generic interface match, so the
        // non-generic IConcurrentEventSubscriber base is skipped.
        return type.GetInterfaces()
            .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IConcurrentEventSubscriber<,,,>))
            .ToList();
    }

    private static MethodInfo MakeSubscriberMethod(Type subscriberInterface, MethodInfo methodInfo)
    {
        Type[] types = subscriberInterface.GetGenericArguments();
        if (types.Length != 4)
        {
            throw new Exception("Invalid subscriber's interface declaration!");
        }

        var eventTopicType = types[0];
        var eventArgsType = types[1];
        var publishStrategyType = types[2];
        var raiseExecutorStrategyType = types[3];

        return methodInfo.MakeGenericMethod(
            eventTopicType, // TEventTopic
            eventArgsType, // TEventArgs
            publishStrategyType, // TPublishStrategy
            raiseExecutorStrategyType); // TRaiseExecutorStrategy
    }

    #endregion
}
