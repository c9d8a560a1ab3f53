/*
 * Lists how model elements can be highlighted: not at all, by system or by calculated velocity.
 * Members carry DataEnum numbers 0–2 in declaration order, with localized names resolved through
 * the Strings resource.
 */
using Galmeria.DataEnum;
using Galmeria.Localization;
using Galmeria.ModelsRepository.DataProvider.Resources;

namespace Galmeria.ModelsRepository.DataProvider
{
    /// <summary>
    /// Unlike CustomOptionType, this enum passes a second argument, true, to DataEnum and names a
    /// resource type for its own display name.
    /// </summary>
    [LocalizeEnum(typeof(Strings), nameof(Strings.ElementHighlightingMode))]
    [DataEnum("D6AF4599-7825-4B3B-A822-9888639FDC37", true)]
    public enum ElementHighlightingMode
    {
        /// <summary>
        /// Без подсветки
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("WithoutHighlighting")]
        WithoutHighlighting,

        /// <summary>
        /// По системному признаку
        /// </summary>
        [DataEnumConstantName(1)]
        [LocalizeEnumMember("BySystem")]
        BySystem,

        /// <summary>
        /// По расчетной скорости
        /// </summary>
        [DataEnumConstantName(2)]
        [LocalizeEnumMember("ByCalculatedVelocity")]
        ByCalculatedVelocity,
    }
}
