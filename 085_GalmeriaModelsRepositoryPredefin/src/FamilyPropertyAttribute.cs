/*
 * Attribute describing a family property: its id, display name, category, edit mode, watermark,
 * lock state and clarification. The single-argument constructor reuses the id as both name and
 * category. EditMode, LockState and the alias setters stay writable, so named arguments can
 * override what the constructor set.
 */
using System;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public sealed class FamilyPropertyAttribute : Attribute
{
  public string PropertyId { get; }
  public string PropertyName { get; private set; }
  public string CategoryName { get; private set; }
  public PropertyEditMode EditMode { get; set; }
  public string? Watermark { get; }
  public LockState LockState { get; set; }
  public string? Clarification { get; private set; }

  /// <summary>
  /// Named-argument spellings of PropertyName, CategoryName and Clarification (resource keys).
  /// </summary>
  public string ParameterName { get => PropertyName; set => PropertyName = value; }
  /// <summary>
  /// Named arguments are applied after the constructor. For example, [FamilyProperty("Width",
  /// GroupName = "Size")] yields PropertyId "Width", PropertyName "Width" and CategoryName "Size".
  /// </summary>
  public string GroupName { get => CategoryName; set => CategoryName = value; }
  public string? ClarificationProperty { get => Clarification; set => Clarification = value; }

  /// <summary>
  /// The name and the category default to the property id; set ParameterName and GroupName.
  /// </summary>
  public FamilyPropertyAttribute(string propertyId)
      : this(propertyId, propertyId, propertyId)
  {
  }

  /// <summary>
  /// Id, name and category must be non-null. Watermark and clarification may stay null, and edit
  /// mode and lock state fall back to Editable and LockDefault.
  /// </summary>
  public FamilyPropertyAttribute(
      string propertyId,
      string propertyName,
      string categoryName,
      PropertyEditMode editMode = PropertyEditMode.Editable,
      string? watermark = null,
      LockState lockState = LockState.LockDefault,
      string? clarification = null)
  {
    Guard.ThrowIf.Argument.IsNull(propertyName);
    Guard.ThrowIf.Argument.IsNull(categoryName);
    Guard.ThrowIf.Argument.IsNull(propertyId);

    PropertyId = propertyId;
    PropertyName = propertyName;
    CategoryName = categoryName;
    EditMode = editMode;
    Watermark = watermark;
    LockState = lockState;
    Clarification = clarification;
  }
}
