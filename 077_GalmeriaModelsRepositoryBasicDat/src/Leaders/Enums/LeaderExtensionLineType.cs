/*
 * Lists the seven end styles a leader extension line can take, from a plain Line to LevelLeader.
 * Each style is tied to a data-enum constant number and to a localized name from Strings.
 */
namespace Galmeria.ModelsRepository.BasicData.Leaders.Enums
{
    using Galmeria.DataEnum;
    using Galmeria.Localization;
    using Galmeria.ModelsRepository.BasicData.Resources;

    [DataEnum("{9E22F8F1-13BE-4876-8439-AF6420B70E14}", true)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.ExtensionLineType))]
    public enum LeaderExtensionLineType
    {
        /// <summary>
        /// The constant numbers 0 to 6 match the implicit underlying values. Inserting a member
        /// mid-list would shift the values of the members after it, while their attribute numbers
        /// stayed put.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.Line))]
        Line,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.OpenArrow))]
        OpenArrow,

        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.Arrow))]
        Arrow,

        [DataEnumConstantName(3)]
        [LocalizeEnumMember(nameof(Strings.HalfArrow))]
        HalfArrow,

        [DataEnumConstantName(4)]
        [LocalizeEnumMember(nameof(Strings.Serif))]
        Serif,

        [DataEnumConstantName(5)]
        [LocalizeEnumMember(nameof(Strings.Dot))]
        Dot,

        [DataEnumConstantName(6)]
        [LocalizeEnumMember(nameof(Strings.LevelLeader))]
        LevelLeader
    }
}
