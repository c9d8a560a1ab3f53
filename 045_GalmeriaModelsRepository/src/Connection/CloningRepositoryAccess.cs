/*
 * Gives cloning and restoring code a narrowed view of a repository connection. Reads go through
 * the given read access. Lookups by instance id and the creation of new root objects, from a
 * sample or with a target id, are forwarded to the connection data access. It keeps no state of
 * its own beyond these two references.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Connection;

/// <summary>
/// Cloning access over the same connection and read access as the write access that made it.
/// </summary>
internal sealed class CloningRepositoryAccess : ICloningRepositoryAccess
{
  private readonly IRepositoryConnectionDataAccess _connectionDataAccess;

  public CloningRepositoryAccess(IRepositoryConnectionDataAccess connectionDataAccess, IRepositoryReadAccess readAccess)
  {
    // Both arguments are checked before either is stored, so a failed check leaves no partly built
    // instance.
    Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
    Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

    _connectionDataAccess = connectionDataAccess;
    ReadAccess = readAccess;
  }

  public IRepositoryReadAccess ReadAccess { get; }

  public bool TryGetObject<T>(InstanceId id, [MaybeNullWhen(false)] out T @object, ObjectAccessStrategy objectAccessStrategy)
    where T : class, IRepositoryObject
    => _connectionDataAccess.TryGetObject(id, out @object, objectAccessStrategy);

  public T NewRootObject<T>(IReadOnlyRepositoryRootObject sampleRootObject) where T : class, IReadWriteRepositoryRootObject
    => _connectionDataAccess.NewRootObject<T>(sampleRootObject);

  public T NewRootObjectWithTargetId<T>(RepositoryObjectId targetId) where T : class, IReadWriteRepositoryRootObject
    => _connectionDataAccess.NewRootObjectWithTargetId<T>(targetId);
}
