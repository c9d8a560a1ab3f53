namespace Galmeria.ModelsRepository.Connection;

/// <summary>
/// Tells long operations on an access that they should stop.
/// </summary>
public interface IRepositoryAccessInterruptionState
{
  bool InterruptionRequired { get; }
}
