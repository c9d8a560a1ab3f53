using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Connection;

/// <summary>
/// What repository objects use of their connection: the data provider and transient model accesses,
/// the schemas, and the lookup and creation of objects by id.
/// </summary>
public interface IRepositoryConnectionDataAccess : IRepositoryFamilyFacadeProvider
{
  IConcurrentFamilyFacadeSchema FamilyFacadeSchema { get; }
  IConcurrentTypeDefinitionSchema TypeDefinitionSchema { get; }

  /// <summary>
  /// One token per repository: objects read through two connections of the same repository belong
  /// to the same connection in the sense of IReadOnlyRepositoryObjectReflection.BelongToSameRepositoryConnection.
  /// </summary>
  IRepositoryConnectionToken ConnectionToken { get; }

  IDataProviderReadAccess ReadAccess();
  IDataProviderWriteAccess WriteAccess();
  ITransientModelReadAccess TransientReadAccess();
  ITransientModelWriteAccess TransientWriteAccess();

  /// <summary>
  /// Throws when no object of type T exists for the id; TryGetObject returns false instead.
  /// </summary>
  T GetObject<T>(InstanceId id) where T : class, IRepositoryObject;
  bool TryGetObject<T>(InstanceId id, [MaybeNullWhen(false)] out T @object) where T : class, IRepositoryObject;
  IDataDescriptor GetObjectDataDescription(RepositoryObjectId id);

  IEnumerable<T> GetRootObjects<T>() where T : class, IRepositoryRootObject;
  bool TryGetRootObject<T>(ModelId modelId, [MaybeNullWhen(false)] out T rootObject) where T : class, IRepositoryRootObject;

  T NewObject<T>(ModelId modelId) where T : class, IRepositoryObject;
  /// <summary>
  /// Creates the object in the target's model, linked to targetId as its target.
  /// </summary>
  T NewObjectWithTargetId<T>(RepositoryObjectId targetId) where T : class, IRepositoryObject;
  T NewRootObject<T>() where T : class, IReadWriteRepositoryRootObject;
  T NewRootObject<T>(IReadOnlyRepositoryRootObject sampleRootObject) where T : class, IReadWriteRepositoryRootObject;
  T NewRootObjectWithTargetId<T>(RepositoryObjectId targetId) where T : class, IReadWriteRepositoryRootObject;

  FamilyFacadeId GetFacadeId(FamilyId familyId);
  bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind);
  bool TryGetFamilyOwner(FamilyId familyId, out OneOfFamilyOwners familyOwner);

  /// <summary>
  /// A property instance of the family for one of its description's properties (families cache it).
  /// </summary>
  IPropertyInstance CreatePropertyInstance(FamilyId familyId, IPropertyDescription propertyDescription);
}
