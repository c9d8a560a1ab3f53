using Galmeria.DataEnum;
using Galmeria.Localization;
using Galmeria.ModelsRepository.BasicData.Resources;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Определяет условие фильтрации элементов по семейству
/// </summary>
[DataEnum("7952E298-527E-45D3-8826-51E876E9D84A")]
[LocalizeEnum(typeof(Strings), nameof(Strings.ImposedCondition))]
public enum FilterByFamilyCondition
{
    /// <summary>
    /// Элемент фильтрации содержит одно из выбранных значений семейства
    /// </summary>
    [DataEnumConstantName(0)]
    [LocalizeEnumMember(nameof(Strings.ElementContainsThisOption))]
    Contains = 0,

    /// <summary>
    /// Элемент фильтрации не содержит одно из выбранных значений семейства
    /// </summary>
    [DataEnumConstantName(1)]
    [LocalizeEnumMember(nameof(Strings.ElementDoesNotContainThisOption))]
    NotContains = 1,
}
