/*
 * Says how much of a leader follows the object it points to: none of it, only the extension line,
 * or the whole leader.
 */
namespace Galmeria.ModelsRepository.BasicData.Leaders.Enums
{
    using Galmeria.DataEnum;
    using Galmeria.Localization;
    using Galmeria.ModelsRepository.BasicData.Resources;

    [DataEnum("5C266ADC-200F-4E39-95CA-D6E3B15806C0", false)]
    [LocalizeEnum(typeof(Strings), nameof(Strings.LeaderPositionBindingKind))]
    public enum LeaderPositionBindingKind
    {
        /// <summary>
        /// The localization keys differ from the member names, so None is labelled by
        /// Strings.LeaderDoesNotFollowObject.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(Strings.LeaderDoesNotFollowObject))]
        None,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(Strings.LeaderExtensionLineFollowsObject))]
        ExtensionLineOnly,

        [DataEnumConstantName(2)]
        [LocalizeEnumMember(nameof(Strings.WholeLeaderFollowsObject))]
        WholeLeader
    }
}
