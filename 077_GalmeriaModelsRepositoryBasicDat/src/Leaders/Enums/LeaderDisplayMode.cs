/*
 * Lists the two sides, Right and Left, that a leader can be displayed on. Each member is tied to a
 * data-enum constant number and to a localized name from Strings.
 */
namespace Galmeria.ModelsRepository.BasicData.Leaders.Enums
{
    using Galmeria.DataEnum;
    using Galmeria.Localization;
    using Galmeria.ModelsRepository.BasicData.Resources;

    [DataEnum("{283942D0-03E0-4628-9DC6-8BF0F5F234E4}", true)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.LeaderDisplayMode))]
    public enum LeaderDisplayMode
    {
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.Right))]
        Right,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.Left))]
        Left
    }
}
