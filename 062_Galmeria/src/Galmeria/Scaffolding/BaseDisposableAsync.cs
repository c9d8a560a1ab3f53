namespace Galmeria.Scaffolding;

using System;
using System.Threading.Tasks;

using JetBrains.Annotations;

/// <summary>
/// Provides base implementation of <see cref="IAsyncDisposable"/>.
/// </summary>
[PublicAPI]
public abstract class BaseDisposableAsync :
  IAsyncDisposable
{
  /// <inheritdoc/>
  ~BaseDisposableAsync()
  {
    // A finalizer cannot await, so the finalizer thread blocks here until disposal completes.
    DisposeAsync(false)
      .AsTask()
      .Wait();
  }

  /// <inheritdoc cref="IAsyncDisposable.DisposeAsync"/>
  public async ValueTask DisposeAsync()
  {
    await DisposeAsync(true)
      .ConfigureAwait(false);
    // The finalizer is suppressed only after disposal completes without throwing, so a failed
    // dispose still leaves it registered.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Disposes <see cref="BaseDisposableAsync"/> object.
  /// </summary>
  /// <param name="disposing">
  /// true  - release both managed and unmanaged resources; <br/>
  /// false - release only unmanaged resources.
  /// </param>
  /// <remarks>
  /// This code added to correctly implement the disposable pattern.
  /// See https://stackoverflow.com/a/538238 for details.
  /// </remarks>
  protected virtual async ValueTask DisposeAsync(bool disposing)
  {
    if (disposing)
    {
      // Managed cleanup is awaited in full before unmanaged cleanup begins, keeping the same order
      // as the synchronous base.
      await FreeManagedResourcesAsync()
        .ConfigureAwait(false);
    }

    await FreeUnmanagedResourcesAsync()
      .ConfigureAwait(false);
  }

  /// <summary>
  /// Disposes unmanaged resources. 
  /// </summary>
  protected virtual ValueTask FreeUnmanagedResourcesAsync() =>
    ValueTask.CompletedTask;

  /// <summary>
  /// Disposes managed resources. 
  /// </summary>
  protected virtual ValueTask FreeManagedResourcesAsync() =>
    ValueTask.CompletedTask;
}
