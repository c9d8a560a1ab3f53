namespace Galmeria.Scaffolding;

using System;
using System.Threading.Tasks;

using JetBrains.Annotations;

/// <summary>
/// Provides base implementation of <see cref="IAsyncDisposable"/>
/// designed to safely handle concurrent scenarios.
/// </summary>
/// <remarks>
/// Requires child objects to use <see cref="BeginDisposeBlockerScopeOrThrow"/>
/// to ensure it will not be disposed in the middle of operations.
/// </remarks>
[PublicAPI]
public abstract class ConcurrentDisposableAsync :
  BaseDisposableAsync
{
  private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager = new();

  /// <inheritdoc/>
  protected override async ValueTask DisposeAsync(bool disposing)
  {
    // Only the first call passes this check, so a second or concurrent call, including the
    // finalizer, returns at once without waiting for the first to finish.
    if (!_disposeBlockerScopeManager.TryMarkDisposed())
    {
      // Already disposed or being disposed
      return;
    }

    // Waiting happens after marking as disposed, so no new scope can start while active ones
    // drain.
    await _disposeBlockerScopeManager.WaitForAllScopesToCompleteAsync()
      .ConfigureAwait(false);

    // Resources are released only once every active scope has ended.
    await base.DisposeAsync(disposing);
  }

  /// <summary>
  /// Use in all methods that can be called concurrently, so if
  /// dispose was triggered, all following those methods will not
  /// have any effect. This way disposing semantics guarantees the object
  /// is disposed fully, even in case of concurrently executed methods.
  /// </summary>
  /// <example>
  /// <code>
  ///   public async Task Initialize()
  ///   {
  ///     using var scope = BeginDisposeBlockerScopeOrThrow();
  ///     // do the job
  ///   }
  /// </code>
  /// </example>
  protected DisposeBlockerScope BeginDisposeBlockerScopeOrThrow() =>
    _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
}
