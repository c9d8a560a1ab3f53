/*
 * Gives the pipe cross-section profile, Ellipse or Rect, with DataEnum numbers 0 and 1 and names
 * localized through the Strings.Profile resource.
 */
using Galmeria.DataEnum;
using Galmeria.Localization;
using Galmeria.ModelsRepository.DataProvider.Resources;

namespace Galmeria.ModelsRepository.DataProvider
{
    [LocalizeEnum(typeof (Strings), nameof(Strings.Profile))]
    [DataEnum("{283A9775-F8BC-453F-AFE4-273F3DF69C5D}", true)]
    public enum PipeProfileType
    {
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("EllipseProfile")]
        Ellipse,
        [DataEnumConstantName(1)]
        [LocalizeEnumMember("RectProfile")]
        Rect
    }
}
