/*
 * Wraps one object that implements the concurrent broker, publisher and disposable contracts, so
 * that it is not disposed while calls are running on it. Each forwarding call opens a scope from
 * this wrapper's DisposeBlockerScopeManager for the length of the inner call, and using closes the
 * scope even on exceptions. Dispose first marks the manager as disposed, then waits for all open
 * scopes, and only then disposes the wrapped object.
 */
using Galmeria.Scaffolding;

#pragma warning disable CS9113

namespace Galmeria.EventBroker;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentEventBroker : IConcurrentEventBroker, IConcurrentEventPublisher, IDisposable
{
    /// <summary>
    /// All three casts run on the same object, so an object that lacks any one of the interfaces
    /// fails construction with InvalidCastException.
    /// </summary>
    internal GuardFromConcurrentDisposeForConcurrentEventBroker(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value);

        // Each wrapper creates its own manager, so scopes are counted per instance.
        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        __item0 = (IConcurrentEventBroker)__value;
        __item1 = (IConcurrentEventPublisher)__value;
        __item2 = (IDisposable)__value;
    }

    public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
        PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        using (DisposeBlockerScope __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            return __item0.PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();
        }
    }

    public System.Threading.Tasks.Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        using (DisposeBlockerScope __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            // The scope closes as soon as the Task is returned. Removal work that is still running
            // asynchronously is not covered by it.
            return __item0.RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(subscriberHandle);
        }
    }

    public void Publish(Type targetType, EventArgs args)
    {
        using (DisposeBlockerScope __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            __item1.Publish(targetType, args);
        }
    }

    public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
    {
        using (DisposeBlockerScope __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            __item1.Publish(targetType, argsList);
        }
    }

    public void Dispose()
    {
        // When TryMarkDisposed reports false, this call returns without waiting or disposing.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // The wait has to come before __item2.Dispose. Reversing the order would dispose the
        // wrapped object while calls inside open scopes may still be using it.
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item2.Dispose();
    }

    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

    private IConcurrentEventBroker __item0 { get; }
    private IConcurrentEventPublisher __item1 { get; }
    private IDisposable __item2 { get; }
}
