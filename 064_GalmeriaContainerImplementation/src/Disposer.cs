/*
 * Collects cleanup work for one lifetime: a queue of before-dispose actions and a stack of
 * disposables and wrapped delegates, both created on first use. Adding work is guarded by one lock
 * and refused once disposal has completed. Disposal is serialized by a second lock and repeats its
 * passes until both collections are empty, so work added while disposing still runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Nito.AsyncEx;

using Guard;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// Runs before-dispose actions in FIFO order, then disposes tracked items in LIFO order.
    /// The sync path blocks until IAsyncDisposable items and DisposeAsyncActions are disposed too.
    /// </summary>
    internal sealed class Disposer : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Held only around queue and stack access, never while an action or Dispose runs, so
        /// callbacks may add more work.
        /// </summary>
        private readonly AsyncLock _stackLock = new();
        /// <summary>
        /// Serializes DisposeAll, so concurrent Dispose and DisposeAsync calls never take the same
        /// item twice. A second caller waits, then finds _disposed set and returns.
        /// </summary>
        private readonly AsyncLock _disposeLock = new();

        private bool _disposed;
        private Stack<object>? _disposables;
        private Queue<Action>? _beforeDisposeActions;

        /// <summary>
        /// Blocks on the shared async path until every item is disposed.
        /// </summary>
        public void Dispose() => DisposeAll().Wait();

        /// <summary>
        /// Shares DisposeAll with Dispose, so after one completed disposal every later call returns
        /// at once.
        /// </summary>
        public ValueTask DisposeAsync() => new(DisposeAll());

        public void AddBeforeDisposeAction(Action action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));

            using (_stackLock.Lock())
            {
                ThrowIfDisposed();

                BeforeDisposeActions.Enqueue(action);
            }
        }

        public void AddDisposeAction(DisposeAction action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));

            using (_stackLock.Lock())
            {
                ThrowIfDisposed();

                Disposables.Push(action);
            }
        }

        public void AddDisposeAction(DisposeAsyncAction action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));

            using (_stackLock.Lock())
            {
                ThrowIfDisposed();

                Disposables.Push(action);
            }
        }

        /// <summary>
        /// Objects implementing neither IDisposable nor IAsyncDisposable are dropped silently.
        /// </summary>
        public void AddIfDisposable(object candidate)
        {
            ThrowIf.Argument.IsNull(candidate, nameof(candidate));

            using (_stackLock.Lock())
            {
                ThrowIfDisposed();

                var isDisposable = candidate is IDisposable or IAsyncDisposable;

                if (isDisposable)
                {
                    Disposables.Push(candidate);
                }
            }
        }

        private async Task DisposeAll()
        {
            using (await _disposeLock.LockAsync().ConfigureAwait(false))
            {
                // Each pass drains before-dispose actions, then pops disposables. If any of them
                // throws, the exception leaves the method with _disposed still false, so a later
                // call resumes with the items not yet taken.
                while (!_disposed)
                {
                    if (_beforeDisposeActions != null)
                    {
                        while (_beforeDisposeActions.Count > 0)
                        {
                            Action disposeAction;

                            using (await _stackLock.LockAsync().ConfigureAwait(false))
                            {
                                disposeAction = _beforeDisposeActions.Dequeue();
                            }

                            // Runs outside _stackLock, so the action can add further actions or
                            // disposables without waiting on a lock held here.
                            disposeAction();
                        }
                    }

                    if (_disposables != null)
                    {
                        while (_disposables.Count > 0)
                        {
                            object disposable;

                            using (await _stackLock.LockAsync().ConfigureAwait(false))
                            {
                                // LIFO order: items added A, B, C are disposed C, B, A.
                                disposable = _disposables.Pop();
                            }

                            // IAsyncDisposable is checked before IDisposable, so a type that
                            // implements both always gets DisposeAsync.
                            if (disposable is IAsyncDisposable disposableAsync)
                            {
                                await disposableAsync.DisposeAsync().ConfigureAwait(false);
                            }
                            else if (disposable is DisposeAsyncAction disposeAsyncAction)
                            {
                                await disposeAsyncAction.DisposeAsync().ConfigureAwait(false);
                            }
                            else if (disposable is IDisposable disposableInstance)
                            {
                                disposableInstance.Dispose();
                            }
                            else if (disposable is DisposeAction disposableAction)
                            {
                                disposableAction.Dispose();
                            }

                            // A before-dispose action queued by a disposal preempts the remaining
                            // disposables: the inner loop breaks, and the outer loop runs the new
                            // actions before popping again.
                            if (_beforeDisposeActions?.Any() == true)
                            {
                                break;
                            }
                        }
                    }

                    using (await _stackLock.LockAsync().ConfigureAwait(false))
                    {
                        // Checked under the lock, so an item added after the drain loops keeps the
                        // outer loop going.
                        var noDisposables = _disposables is not { Count: > 0 };
                        var noActions = _beforeDisposeActions is not { Count: > 0 };

                        if (noDisposables && noActions)
                        {
                            _disposed = true;
                        }
                    }
                }
            }
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }

        /// <summary>
        /// DisposeAll tolerates both fields being null, so a disposer that never received work
        /// allocates neither collection.
        /// </summary>
        private Stack<object> Disposables => _disposables ??= new Stack<object>();

        private Queue<Action> BeforeDisposeActions => _beforeDisposeActions ??= new Queue<Action>();
    }
}
