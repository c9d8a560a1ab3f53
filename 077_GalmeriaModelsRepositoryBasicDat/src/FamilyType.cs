namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Представляет тип семейства
/// </summary>
public enum FamilyType
{
    /// <summary>
    /// Системный тип
    /// </summary>
    System,

    /// <summary>
    /// Служебный тип
    /// </summary>
    /// <remarks>
    /// Компоновщик не поддерживает работу с данными типами
    /// </remarks>
    Program,

    /// <summary>
    /// Пользовательский тип
    /// </summary>
    User,

    /// <summary>
    /// Тип, соответствующий cущности IFC
    /// </summary>
    IFC,

    /// <summary>
    /// Параметрическая графика
    /// </summary>
    ParametricGraphic,
}
