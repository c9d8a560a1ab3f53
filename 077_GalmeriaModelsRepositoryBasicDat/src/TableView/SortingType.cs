using Galmeria.ModelsRepository.BasicData.Resources;
using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData.TableView;

/// <summary>
/// Типы сортировки
/// </summary>
[DataEnum(id: "571DCEC0-BD9C-4BB2-8E52-6D4E0DF51C52", languageDependent: false)]
[LocalizeEnum(typeof(Galmeria.ModelsRepository.BasicData.Resources.Strings), nameof(Galmeria.ModelsRepository.BasicData.Resources.Strings.Sorting))]
public enum SortingType {
    /// <summary>
    /// Не сортировать
    /// </summary>
    [DataEnumConstantName(0)]
    [LocalizeEnumMember(nameof(Galmeria.ModelsRepository.BasicData.Resources.Strings.DoNotSort))]
    DoNotSort = 0,

    /// <summary>
    /// По возрастанию
    /// </summary>
    [DataEnumConstantName(1)]
    [LocalizeEnumMember(nameof(Galmeria.ModelsRepository.BasicData.Resources.Strings.AscendingOrder))]
    Ascending = 1,

    /// <summary>
    /// По убыванию 
    /// </summary>
    [DataEnumConstantName(2)]
    [LocalizeEnumMember(nameof(Galmeria.ModelsRepository.BasicData.Resources.Strings.DescendingOrder))]
    Descending = 2,
}
