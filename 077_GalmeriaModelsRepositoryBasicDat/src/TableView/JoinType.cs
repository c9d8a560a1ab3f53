/*
 * Lists the options a column's JoinType can take, OutputTheValue, Sum or Count, registered as a
 * DataEnum and localized from Resources.Strings.
 */
using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    [DataEnum("04495ECF-1B33-4478-8F97-D571CA5B03B6", false)]
    [LocalizeEnum(typeof(Resources.Strings), nameof(JoinType))]
    public enum JoinType
    {
        [DataEnumConstantName(0)]
        [LocalizeEnumMember(nameof(OutputTheValue), LocalizeMode.Localize)]
        OutputTheValue = 0,


        /// <summary>
        /// The localization key is the literal SumUp rather than nameof(Sum), so renaming the
        /// member leaves the label lookup unchanged.
        /// </summary>
        [DataEnumConstantName(2)]
        [LocalizeEnumMember("SumUp", LocalizeMode.Localize)]
        Sum = 1,


        [DataEnumConstantName(3)]
        [LocalizeEnumMember(nameof(Count), LocalizeMode.Localize)]
        Count = 2,
    }
}
