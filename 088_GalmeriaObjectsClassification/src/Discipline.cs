/*
 * Lists the disciplines that DefaultDisciplineAttribute assigns to Classification members: Other =
 * 0 and Architectural = 1, each tagged with its own integer and a same-named localization key.
 */
using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ObjectsClassification
{
    /// <summary>
    /// Дисциплины
    /// </summary>
    [DataEnumAttribute("{C9B63C6B-E3A3-4a03-BD63-6BA69B986317}", true)]
    [LocalizeEnum(typeof(Resources.Strings), "Discipline")]
    public enum Discipline
    {
        [DataEnumConstantName((int)Other)]
        [LocalizeEnumMember("Other")]
        Other,
        [DataEnumConstantName((int)Architectural)]
        [LocalizeEnumMember("Architectural")]
        Architectural
    }
}
