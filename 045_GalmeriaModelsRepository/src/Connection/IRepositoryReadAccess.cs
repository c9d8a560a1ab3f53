/*
 * Defines the read side of a repository connection: lookups of products, families, views,
 * instances and compositions by their ids, plus the state of the undo and redo stacks. Lookups
 * follow the Try pattern, returning false and leaving the out value possibly null when nothing
 * matches. Methods that take an ObjectAccessStrategy default to Available, so a caller must pass
 * another value to reach objects outside that default. GetCloningRepositoryReadAccess hands out a
 * separate read-access object for cloning.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Connection;

public interface IRepositoryReadAccess
{
  /// <summary>
  /// Takes the same optional strategy as the product lookups, so by default it lists only what
  /// Available selects.
  /// </summary>
  IReadOnlyList<IReadOnlyProduct> GetProducts(ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);

  IEnumerable<IFamilyDescription> FamilyDescriptions { get; }
  IEnumerable<IReadOnlyCustomFamilyDescription> CustomFamilyDescriptions { get; }

  /// <summary>
  /// Exposes flags and counts only; undo and redo themselves are not part of this read interface.
  /// </summary>
  bool InterruptionRequired { get; }
  bool CanUndo { get; }
  bool CanRedo { get; }
  int UndoStackCount { get; }
  int RedoStackCount { get; }

  bool TryGetRepositoryPropertyDescription(InstanceId descriptionId, [MaybeNullWhen(false)] out IReadOnlyRepositoryPropertyDescription repositoryPropertyDescription);
  /// <summary>
  /// The two TryGetProduct overloads differ only in the id type they accept, ModelId or ProductId.
  /// </summary>
  bool TryGetProduct(ModelId modelId, [MaybeNullWhen(false)] out IReadOnlyProduct product, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
  bool TryGetProduct(ProductId productId, [MaybeNullWhen(false)] out IReadOnlyProduct product, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
  bool TryGetCustomFamilyDescription(ModelId modelId, [MaybeNullWhen(false)] out IReadOnlyCustomFamilyDescription customFamilyDescription);
  bool TryGetProductInstance(ProductInstanceId productInstanceId, [MaybeNullWhen(false)] out IReadOnlyProductInstance productInstance);
  bool TryGetProductView(ViewId viewId, [MaybeNullWhen(false)] out IReadOnlyProductView productView);
  /// <summary>
  /// Generic overload constrained to classes implementing IReadOnlyProductView, so the view comes
  /// back already typed as T.
  /// </summary>
  bool TryGetProductView<T>(ViewId viewId, [MaybeNullWhen(false)] out T productView) where T : class, IReadOnlyProductView;
  bool TryGetCustomFamily(FamilyId familyId, [MaybeNullWhen(false)] out IReadOnlyCustomFamily customFamily);
  bool TryGetFamily(FamilyId familyId, [MaybeNullWhen(false)] out IReadOnlyFamily family);
  bool TryGetPredefinedFamily(FamilyId familyId, [MaybeNullWhen(false)] out IReadOnlyPredefinedFamily predefinedFamily);
  
  /// <summary>
  /// Composition lookups are keyed by InstanceId and take the same optional access strategy as
  /// products.
  /// </summary>
  bool TryGetProductInstanceComposition(InstanceId instanceId, [MaybeNullWhen(false)] out IReadOnlyProductInstanceComposition productInstanceComposition, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
  bool TryGetFamilyComposition(InstanceId instanceId, [MaybeNullWhen(false)] out IReadOnlyFamilyComposition familyComposition, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
  
  ICloningRepositoryReadAccess GetCloningRepositoryReadAccess();
  
  bool IsAvailableObject(InstanceId objectId);
  ITypeDefinition GetTypeDefinition(Type type);
  ConstantList<ITypeDefinition> GetTypeDefinitions();
  /// <summary>
  /// Owner kind and owner are separate lookups; a caller wanting both makes two calls with the same
  /// FamilyId.
  /// </summary>
  bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind);
  bool TryGetFamilyOwner(FamilyId familyId, out OneOfReadOnlyFamilyOwners familyOwner);
  /// <summary>
  /// Returns the facade id directly instead of using the Try pattern of the neighbouring family
  /// lookups.
  /// </summary>
  FamilyFacadeId GetFamilyFacadeId(FamilyId familyId);
}
