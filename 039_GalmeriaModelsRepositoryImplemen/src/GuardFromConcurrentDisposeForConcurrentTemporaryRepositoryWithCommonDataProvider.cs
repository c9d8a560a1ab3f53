/*
 * Wraps one temporary repository so that reads of its DataProvider are coordinated with disposal.
 * The getter holds a scope from a DisposeBlockerScopeManager while it reads. Dispose marks the
 * manager, waits for open scopes, and then disposes the wrapped object.
 */
using System;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.Implementation;

#pragma warning disable CS1591
/// <summary>
/// Implements a wrapper around <see cref="IConcurrentTemporaryRepositoryWithCommonDataProvider"/> providing a thread-safe Dispose implementation.
/// It guards the underlying object from being disposed multiple times by multiple concurrent threads.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Galmeria.Interceptors.InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentTemporaryRepositoryWithCommonDataProvider : System.IDisposable, IConcurrentTemporaryRepositoryWithCommonDataProvider
{
    /// <summary>
    /// Both fields refer to the single constructor argument, cast once to each interface.
    /// </summary>
    private readonly IConcurrentTemporaryRepositoryWithCommonDataProvider __item0;
    private readonly System.IDisposable __item1;
    private readonly DisposeBlockerScopeManager    _disposeBlockerScopeManager;

    /// <summary>
    /// Initializes a new instance of <see cref="GuardFromConcurrentDisposeForConcurrentTemporaryRepositoryWithCommonDataProvider"/>.
    /// </summary>
    internal GuardFromConcurrentDisposeForConcurrentTemporaryRepositoryWithCommonDataProvider(object __value)
    {
        // Casting null would not throw, so null is rejected here before the casts.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();

        // An argument that lacks either interface fails its cast with InvalidCastException.
        __item0 = (IConcurrentTemporaryRepositoryWithCommonDataProvider)__value;
        __item1 = (System.IDisposable)__value;
    }

    #region IDisposable implementation

    public void Dispose()
    {
        // A false result from TryMarkDisposed skips both the wait and the inner Dispose.
        if (_disposeBlockerScopeManager.TryMarkDisposed())
        {
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        
            __item1.Dispose();
        }
    }
    #endregion IDisposable implementation

    #region IConcurrentTemporaryRepositoryWithCommonDataProvider implementation

    public IRepositoryDataProvider DataProvider
    {
        get
        {
            // The scope covers only the property read; the returned provider is used afterwards
            // without one.
            using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
            return __item0.DataProvider;
        }
    }
    #endregion IConcurrentTemporaryRepositoryWithCommonDataProvider implementation
}
