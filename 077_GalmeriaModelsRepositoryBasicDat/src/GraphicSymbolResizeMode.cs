using Galmeria.DataEnum;
using Galmeria.Localization;
using Galmeria.ModelsRepository.BasicData.Resources;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Представляет режим, в соответствии с которым будет выполняться автоматическое масштабирование графического символа
/// </summary>
[DataEnum("{C0C003B6-DA37-44A4-8737-DCA02777E08C}", true)]
[LocalizeEnum(typeof(Strings), nameof(Strings.ResizeMode))]
public enum GraphicSymbolResizeMode
{
    /// <summary>
    /// Соответствие габаритам
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.MatchObjectDimensions))]
    [DataEnumConstantName(0)]
    MatchObjectDimensions = 0,

    /// <summary>
    /// Соответствие точкам подключения
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.MatchConnectionPoints))]
    [DataEnumConstantName(1)]
    MatchConnectionPoints = 1,
}
