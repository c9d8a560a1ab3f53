/*
 * Defines a writable family: its id, description, property order, owner lookups and typed property
 * access, with read-only and facade views.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Families;

public interface IFamily : IReadWriteRepositoryObject
{
  FamilyId Id { get; }
  IFamilyDescription FamilyDescription { get; }

  /// <summary>
  /// Maps each property field id to an int position; the setter replaces the whole map.
  /// </summary>
  IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder { get; set; }

  bool TryGetFamilyOwnerKind(out FamilyOwnerKind familyOwnerKind);
  bool TryGetFamilyOwner(out OneOfFamilyOwners familyOwner);

  IEnumerable<IPropertyInstance> GetProperties();
  /// <summary>
  /// The generic overload returns a typed property instance; the other returns the untyped one.
  /// </summary>
  IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId);
  IPropertyInstance GetProperty(DataValueFieldId fieldId);

  IReadOnlyFamily AsReadOnly();
  /// <summary>
  /// Returns the family seen as the requested facade type, constrained to classes.
  /// </summary>
  TFacade As<TFacade>() where TFacade : class;
}
