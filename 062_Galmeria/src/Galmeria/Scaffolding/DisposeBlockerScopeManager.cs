namespace Galmeria.Scaffolding;

using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Manages dispose and stores statistics about the number of operations
/// performing concurrently, which can wait for all of them to complete before
/// allowing to dispose completely.
/// </summary>
public sealed class DisposeBlockerScopeManager // Don't inherit from disposable!
{
  private const long NotDisposed = 0;
  private const long Disposed = 1;

  /// <summary>
  /// Holds NotDisposed or Disposed and is only ever changed from 0 to 1, never back.
  /// </summary>
  private long _disposed;
  private long _activeUsageCount;

  /// <summary>
  /// Called by <see cref="DisposeBlockerScope.Dispose"/>.
  /// </summary>
  public void EndDisposeBlockerScope()
  {
    // Calling this more often than the matching Begin call drives the count below zero, and the
    // wait then never returns.
    Interlocked.Decrement(ref _activeUsageCount);
  }

  /// <summary>
  /// This should be called first by <see cref="IAsyncDisposable.DisposeAsync"/>
  /// to ensure no duplicated disposings are triggered, which can
  /// introduce bugs.
  /// </summary>
  /// <returns>
  /// true  - should go further and actually trigger disposing process; <br/>
  /// false - one of the dispose processes is already in progress, need to wait for
  /// all those dispose processes to complete, but should not trigger schematic
  /// set reset and other dispose operations.
  /// </returns>
  public bool TryMarkDisposed() =>
    Interlocked.CompareExchange(ref _disposed, Disposed, NotDisposed) == NotDisposed;

  /// <summary>
  /// Call at the beginning of the operation in <see cref="IDisposable"/> object
  /// to track this operation and ensure all frames running in thread pool
  /// does not touch any managed memory which might be collected already.
  /// </summary>
  /// <returns>
  /// <see cref="DisposeBlockerScope"/> to be disposed at the end of the operation.
  /// </returns>
  public DisposeBlockerScope BeginDisposeBlockerScopeOrThrow()
  {
    // Incrementing before the disposed check means a concurrent dispose either sees this scope in
    // the count or this call sees the flag and throws.
    Interlocked.Increment(ref _activeUsageCount);

    // Check disposed after all counters are being incremented
    if (Interlocked.Read(ref _disposed) == Disposed)
    {
      // Undoes the increment so a rejected call does not block the dispose wait.
      Interlocked.Decrement(ref _activeUsageCount);
      // The message names this manager type rather than the owning object.
      throw new ObjectDisposedException(GetType().FullName);
    }

    return new DisposeBlockerScope(this);
  }

  /// <summary>
  /// Awaits spin-wait until all active <see cref="DisposeBlockerScope"/>-s
  /// are complete
  /// </summary>
  public void WaitForAllScopesToComplete() =>
    SpinWait.SpinUntil(() => Interlocked.Read(ref _activeUsageCount) == 0);

  /// <summary>
  /// Asynchronously waits until all active <see cref="DisposeBlockerScope"/>-s
  /// are complete.
  /// </summary>
  public ValueTask WaitForAllScopesToCompleteAsync()
  {
    // The loop in wrapping task works in ThreadPool
    return Interlocked.Read(ref _activeUsageCount) == 0
      ? ValueTask.CompletedTask
      : new ValueTask(Task.Run(WaitForAllScopesToComplete));
  }
}
