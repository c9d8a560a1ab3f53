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

  /// <summary>
  /// A new model whose root (and owned objects) take the ids of the sample's objects in that model.
  /// </summary>
  T NewRootObject<T>(IReadOnlyRepositoryRootObject sampleRootObject) where T : class, IReadWriteRepositoryRootObject;

  /// <summary>
  /// A new model with the target's model id, whose root takes the target's id.
  /// </summary>
  T NewRootObjectWithTargetId<T>(RepositoryObjectId targetId) where T : class, IReadWriteRepositoryRootObject;
}
