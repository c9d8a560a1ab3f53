namespace Galmeria.Scaffolding;

using System;

/// <summary>
/// Tiny scope which should be placed around any operation,
/// which must not allow object disposal as it might be in the middle of operation.
/// </summary>
public readonly struct DisposeBlockerScope :
  IDisposable
{
  /// <summary>
  /// A default instance has a null owner, so disposing it throws NullReferenceException.
  /// </summary>
  private readonly DisposeBlockerScopeManager _owner;

  internal DisposeBlockerScope(DisposeBlockerScopeManager owner)
  {
    _owner = owner;
  }

  /// <inheritdoc/>
  public void Dispose()
  {
    // Each scope must be disposed exactly once, since every call decrements the shared counter.
    _owner.EndDisposeBlockerScope();
  }
}
