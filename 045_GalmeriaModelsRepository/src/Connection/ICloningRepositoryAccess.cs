using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Connection;

/// <summary>
/// Write side of a repository connection as the cloning and the restoring of deprecated objects see
/// it.
/// </summary>
public interface ICloningRepositoryAccess : ICloningRepositoryReadAccess
{
  /// <summary>
  /// Returns false when the object is missing or fails the access strategy.
  /// </summary>
  bool TryGetObject<T>(InstanceId id, [MaybeNullWhen(false)] out T @object, ObjectAccessStrategy objectAccessStrategy)
    where T : class, IRepositoryObject;
}
