using System;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Describes a predefined family property. Watermark and clarification may be null; the id, name
/// and category may not.
/// </summary>
public sealed class FamilyPropertyAttribute : Attribute
{
  public string PropertyId { get; }
  public string PropertyName { get; }
  public string CategoryName { get; }
  public PropertyEditMode EditMode { get; }
  public string? Watermark { get; }
  public LockState LockState { get; }
  public string? Clarification { get; }

  /// <summary>
  /// Default values: editable, lock state LockDefault, no watermark and no clarification.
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
