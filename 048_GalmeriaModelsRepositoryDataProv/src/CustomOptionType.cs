/*
 * Says where a custom option came from: created by a user, FromIFC or FromParametricGraphic. Each
 * member has a fixed DataEnum constant number and a localization key.
 */
using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.DataProvider
{
    [DataEnum("{44A4077A-770D-4813-BDBF-B747E1BE2BEB}")]
    public enum CustomOptionType
    {
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("CreatedByUserOptions")]
        FromUser,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember("IFCOptions")]
        FromIFC,

        [DataEnumConstantName(2)]
        [LocalizeEnumMember("ParametricGraphicOptions")]
        FromParametricGraphic
    }
}
