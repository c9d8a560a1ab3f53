/*
 * Wraps a provider so that Dispose waits for Provide calls in progress. Each Provide holds a scope
 * from a DisposeBlockerScopeManager while it calls the inner provider. Dispose marks the manager
 * disposed, waits for all scopes to complete, and only then disposes the inner object.
 */
using Galmeria.Interceptors;
using Guard;
using Galmeria.Scaffolding;
using System.Net.Http;

namespace Galmeria.CollaborationClient.Implementation;


#nullable disable
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClassAttribute()]
internal sealed class GuardFromConcurrentDisposeForConcurrentHttpClientProvider
    : System.IDisposable, IConcurrentHttpClientProvider
{
    /// <summary>
    /// Created per instance in the constructor, so the scopes and the disposed mark are shared by
    /// every call on this wrapper.
    /// </summary>
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
    private readonly IConcurrentHttpClientProvider __item0;
    private readonly System.IDisposable __item1;

    internal GuardFromConcurrentDisposeForConcurrentHttpClientProvider(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        __item0 = (IConcurrentHttpClientProvider)__value;
        __item1 = (System.IDisposable)__value;
    }

    public HttpClient Provide()
    {
        // The using declaration ends the scope when Provide returns or throws, after the inner
        // call.
        using var __scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.Provide();
    }

    public void Dispose()
    {
        // When TryMarkDisposed returns false, Dispose returns at once without waiting or
        // disposing.
        if (!_disposeBlockerScopeManager.TryMarkDisposed()) return;
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item1.Dispose();
    }
}
#nullable restore
