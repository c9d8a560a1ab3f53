/*
 * Reads the Visible flag of a PropertyEditMode. A mode counts as hidden exactly when that flag is
 * absent.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies.Enums;

public static class PropertyEditModeExtensions
{
  public static bool IsVisible(this PropertyEditMode editMode) => editMode.HasFlag(PropertyEditMode.Visible);

  public static bool IsHidden(this PropertyEditMode editMode) => !IsVisible(editMode);
}
