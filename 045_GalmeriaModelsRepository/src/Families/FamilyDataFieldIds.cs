using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Идентификаторы <see cref="DataFieldId"/> полей семейств.
/// </summary>
public static class FamilyDataFieldIds
{
    #region Constants (1)

    /// <summary>
    /// Порядок свойств объектов, которым принадлежит семейство <see cref="IFamily"/>.
    /// </summary>
    public static readonly DataValueFieldId PropertiesOrder = new DataValueFieldId(nameof(PropertiesOrder));

    #endregion Constants
}
