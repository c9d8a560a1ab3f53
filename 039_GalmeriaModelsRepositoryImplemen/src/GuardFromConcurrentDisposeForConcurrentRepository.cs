/*
 * Forwards every repository and VCS operation to one wrapped object and coordinates those calls
 * with disposal. Each forwarding member opens a scope from a shared DisposeBlockerScopeManager and
 * holds it until the member returns. Dispose asks the same manager to mark the wrapper disposed,
 * waits for open scopes, and then disposes the inner object. The inner RepositoryCorrupted event
 * is relayed through a private event, so handlers receive this wrapper as the sender.
 */
using System;
using Galmeria.Collaboration.VCS;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.ModelsRepository.Connection;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.Implementation;

#pragma warning disable CS1591
/// <summary>
/// Implements a wrapper around <see cref="IConcurrentRepository"/> providing a thread-safe Dispose implementation.
/// It guards the underlying object from being disposed multiple times by multiple concurrent threads.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Galmeria.Interceptors.InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentRepository : IConcurrentRepository, IConcurrentVCSRepository, System.IDisposable
{
    /// <summary>
    /// All three fields hold the same constructor argument, seen through each interface, so every
    /// call reaches one object whichever interface it arrives through.
    /// </summary>
    private readonly IConcurrentRepository __item0;
    private readonly IConcurrentVCSRepository __item1;
    private readonly System.IDisposable __item2;
    /// <summary>
    /// This state is shared by every forwarding member and by Dispose, and it is what ties calls in
    /// flight to disposal.
    /// </summary>
    private readonly DisposeBlockerScopeManager    _disposeBlockerScopeManager;

    /// <summary>
    /// Backing delegate for the explicitly implemented event; subscribers are stored here, not on
    /// the inner object.
    /// </summary>
    private event System.EventHandler Galmeria_ModelsRepository_IConcurrentRepository_RepositoryCorrupted;
    event System.EventHandler IConcurrentRepository.RepositoryCorrupted
    {
        // Adding and removing handlers also run inside a scope, so subscription changes are
        // coordinated with Dispose like any other call.
        add { using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow(); Galmeria_ModelsRepository_IConcurrentRepository_RepositoryCorrupted += value; }
        remove { using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow(); Galmeria_ModelsRepository_IConcurrentRepository_RepositoryCorrupted -= value; }
    }

    /// <summary>
    /// Replaces the inner sender with this wrapper and passes e through unchanged; with no
    /// subscribers the null-conditional call does nothing.
    /// </summary>
    private void Galmeria_ModelsRepository_IConcurrentRepository_EventHandler_RepositoryCorrupted(object sender, System.EventArgs e) => Galmeria_ModelsRepository_IConcurrentRepository_RepositoryCorrupted?.Invoke(this, e);

    /// <summary>
    /// Initializes a new instance of <see cref="GuardFromConcurrentDisposeForConcurrentRepository"/>.
    /// </summary>
    internal GuardFromConcurrentDisposeForConcurrentRepository(object __value)
    {
        // A reference cast of null yields null rather than throwing, so this null check has to
        // come before the casts.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();

        // The argument must implement all three interfaces; if one is missing, the cast throws
        // InvalidCastException during construction.
        __item0 = (IConcurrentRepository)__value;
        __item1 = (IConcurrentVCSRepository)__value;
        __item2 = (System.IDisposable)__value;

        // Subscribed once per wrapper so that corruption notices from the inner object reach this
        // wrapper's own subscribers.
        __item0.RepositoryCorrupted += Galmeria_ModelsRepository_IConcurrentRepository_EventHandler_RepositoryCorrupted;
    }

    #region IConcurrentRepository implementation

    public IRepositoryReadConnection ReadConnection(bool enableCaching)
    {
        // The using declaration keeps the scope open until the method returns; the returned
        // connection is then used without a scope.
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.ReadConnection(enableCaching);
    }

    public IRepositoryTransactionalReadConnection TransactionalConnection(bool enableCaching)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.TransactionalConnection(enableCaching);
    }

    public bool TryExecuteTransaction(System.Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.TryExecuteTransaction(transaction, transactionInfo);
    }

    public bool TryExecuteTransaction(System.Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo, out int transactionNumber)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        // The inner call assigns transactionNumber while the scope is still open.
        return __item0.TryExecuteTransaction(transaction, transactionInfo, out transactionNumber);
    }

    public bool TryExecuteUndoRedoTransaction(System.Action<AtomicUndoRedoConnection> atomicTransaction)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item0.TryExecuteUndoRedoTransaction(atomicTransaction);
    }

    #endregion IConcurrentRepository implementation

    #region IConcurrentVCSRepository implementation

    public IVCSReadConnection VCSReadConnection()
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item1.VCSReadConnection();
    }

    public bool TryExecuteVCSWriteTransaction(System.Action<VCSWriteConnection> transaction, TransactionInfo transactionInfo)
    {
        using var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return __item1.TryExecuteVCSWriteTransaction(transaction, transactionInfo);
    }

    #endregion IConcurrentVCSRepository implementation

    #region IDisposable implementation

    public void Dispose()
    {
        // Only a true result from TryMarkDisposed leads to waiting and disposing; otherwise
        // Dispose returns at once.
        if (_disposeBlockerScopeManager.TryMarkDisposed())
        {
            // Waiting first lets calls that still hold a scope finish before the inner object is
            // disposed underneath them.
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();

            __item2.Dispose();
        }
    }

    #endregion IDisposable implementation
}
