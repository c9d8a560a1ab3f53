/*
 * Defines the two ways a counter's starting value can be chosen, StartOver or ContinuePrevious,
 * registered as a DataEnum with values 0 and 1 and given display labels from Resources.Strings.
 */
using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    [DataEnum("1DECDB19-D833-432E-99EC-A084C6EDC661", false)]
    [LocalizeEnum(typeof(Resources.Strings), nameof(InitialValueSettingMethod))]
    public enum InitialValueSettingMethod
    {
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(StartOver), LocalizeMode.Localize)]
        StartOver = 0,


        [DataEnumConstantName(1)]
        [LocalizeEnumMember(nameof(ContinuePrevious), LocalizeMode.Localize)]
        ContinuePrevious = 1,
    }
}
