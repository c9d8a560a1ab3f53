using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Идентификаторы <see cref="DataValueFieldId"/> полей описания пользовательских семейств.
/// </summary>
public static class CustomFamilyDescriptionDataFieldIds
{
    #region Constants (4)

    /// <summary>
    /// Список фасадов пользовательских свойств.
    /// </summary>
    /// <remarks>
    /// Определены в описании семейства и хранятся в его экземплярах.
    /// </remarks>
    public static readonly DataReferenceCollectionFieldId CustomProperties =
        new(nameof(CustomProperties));

    /// <summary>
    /// Интерфейс семейства, в котором размещены фасады свойств.
    /// </summary>
    public static readonly DataValueFieldId FamilyId = new(nameof(FamilyId));

    /// <summary>
    /// Наименование семейства.
    /// </summary>
    public static readonly DataValueFieldId Name = new(nameof(Name));

    /// <summary>
    /// Тип улучшения, которое обеспечивает семейство
    /// </summary>
    public static readonly DataValueFieldId OptionType = new(nameof(OptionType));

    #endregion Constants
}
