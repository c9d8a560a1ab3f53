/*
 * Describes a custom family as a writable root object: its facade id, name, option type and
 * property descriptions. Properties are added by name or by an explicit field id, and are removed
 * or updated by field id.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Families;

public interface ICustomFamilyDescription : IReadWriteRepositoryRootObject
{
  FamilyFacadeId FacadeId { get; set; }
  string Name { get; set; }
  CustomOptionType OptionType { get; set; }

  IEnumerable<IPropertyDescription> Properties { get; }

  IRepositoryPropertyDescription AddPropertyDescription(string name, TypeDefinitionId propertyType);
  /// <summary>
  /// Unlike the overload above, the caller supplies the field id; categoryName defaults to null.
  /// </summary>
  IRepositoryPropertyDescription AddPropertyDescription(DataValueFieldId propertyId, TypeDefinitionId propertyType, string name, string categoryName = null);
  /// <summary>
  /// Reports through its return value whether a description was removed, instead of throwing.
  /// </summary>
  bool TryRemovePropertyDescription(DataValueFieldId fieldId);
  void UpdatePropertyDescription(DataValueFieldId propertyId, string newName, string newCategoryName, string newClarification, IReadOnlyList<CustomEnumValue> rangeValidValues);

  /// <summary>
  /// Hides the base AsReadOnly and returns the custom-description read-only type.
  /// </summary>
  new IReadOnlyCustomFamilyDescription AsReadOnly();
}
