namespace Galmeria.Scaffolding;

using System;

using JetBrains.Annotations;

/// <summary>
/// Provides base implementation of <see cref="IDisposable"/>.
/// </summary>
[PublicAPI]
public abstract class BaseDisposable :
  IDisposable
{
  /// <inheritdoc/>
  ~BaseDisposable()
  {
    // The finalizer passes false because other managed objects may already be finalized, so only
    // unmanaged resources are released here.
    Dispose(false);
  }

  /// <inheritdoc cref="IDisposable.Dispose"/>
  public void Dispose()
  {
    Dispose(true);
    // Once disposal has run, the finalizer has nothing left to do, so it is suppressed.
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Disposes <see cref="BaseDisposable"/> object.
  /// </summary>
  /// <param name="disposing">
  /// true  - release both managed and unmanaged resources; <br/>
  /// false - release only unmanaged resources.
  /// </param>
  /// <remarks>
  /// This code added to correctly implement the disposable pattern.
  /// See https://stackoverflow.com/a/538238 for details.
  /// </remarks>
  protected virtual void Dispose(bool disposing)
  {
    _isDisposed = true;

    if (disposing)
    {
      // Managed resources are freed before unmanaged ones, and only on an explicit Dispose call.
      FreeManagedResources();
    }

    FreeUnmanagedResources();
  }

  private volatile bool _isDisposed;

  /// <summary>
  /// Throws <see cref="ObjectDisposedException"/> once <see cref="Dispose(bool)"/> has run.
  /// </summary>
  protected void ThrowIfDisposed()
  {
    ObjectDisposedException.ThrowIf(_isDisposed, this);
  }

  /// <summary>
  /// Disposes unmanaged resources.
  /// </summary>
  protected virtual void FreeUnmanagedResources()
  {
  }

  /// <summary>
  /// Disposes managed resources.
  /// </summary>
  protected virtual void FreeManagedResources()
  {
  }
}
