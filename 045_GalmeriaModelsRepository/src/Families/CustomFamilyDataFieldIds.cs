using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Идентификаторы <see cref="DataFieldId"/> полей пользовательских семейств.
/// </summary>
public static class CustomFamilyDataFieldIds
{
    #region Constants (1)

    /// <summary>
    /// Семейство.
    /// </summary>
    public static readonly DataReferenceFieldId CustomFamilyDescription
        = new DataReferenceFieldId("CustomFamilyDescription");

    #endregion Constants
}
