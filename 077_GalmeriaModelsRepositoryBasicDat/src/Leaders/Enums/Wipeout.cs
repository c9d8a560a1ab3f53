/*
 * Chooses which part of a leader hides the background behind it: nothing, the text only, or the
 * whole leader. The enum itself is labelled by the Strings.HideBackground key.
 */
namespace Galmeria.ModelsRepository.BasicData.Leaders.Enums
{
    using Galmeria.DataEnum;
    using Galmeria.Localization;
    using Galmeria.ModelsRepository.BasicData.Resources;

    [DataEnum("{c42a4a70-1d1f-4f33-8cd7-9b505419898a}", true)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.HideBackground))]
    public enum Wipeout
    {
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.None))]
        None,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.TextOnly))]
        TextOnly,

        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.WholeLeader))]
        WholeLeader
    }
}
