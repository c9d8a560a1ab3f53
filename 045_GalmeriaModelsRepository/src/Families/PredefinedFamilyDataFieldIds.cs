using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Идентификаторы <see cref="DataFieldId"/> полей предопределённых семейств.
/// </summary>
public static class PredefinedFamilyDataFieldIds
{
    #region Constants (1)

    /// <summary>
    /// Идентификатор семейства.
    /// </summary>
    public static readonly DataValueFieldId FamilyId = new(nameof(FamilyId));

    #endregion Constants
}
