/*
 * Defines the object classes as an enum whose members each carry three attributes: a DataEnum
 * constant built from the member's own integer value, a localization key equal to the member's
 * name, and a default discipline that DefaultDisciplineAttribute exposes. Values are implicit,
 * counting from Other = 0 to BuildingElement = 18, so the order of members fixes every number.
 */
using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ObjectsClassification
{
    /// <summary>
    /// Класс объектов
    /// </summary>
    [DataEnumAttribute("{22054581-4221-42ce-93FF-9E7B835284FA}", true)]
    [LocalizeEnum(typeof(Resources.Strings), "Classification")]
    public enum Classification
    {
        /// <summary>
        /// Other is the only member whose default discipline is Discipline.Other; every later
        /// member defaults to Discipline.Architectural.
        /// </summary>
        [DataEnumConstantName((int)Other)]
        [LocalizeEnumMember("Other")]
        [DefaultDiscipline(Discipline.Other)]
        Other,
        /// <summary>
        /// (int)Door evaluates to 1, so inserting a member above it would shift the number passed
        /// to DataEnumConstantName for Door and for each member after it.
        /// </summary>
        [DataEnumConstantName((int)Door)]
        [LocalizeEnumMember("Door")]
        [DefaultDiscipline(Discipline.Architectural)]
        Door,
        [DataEnumConstantName((int)Furnishing)]
        [LocalizeEnumMember("Furnishing")]
        [DefaultDiscipline(Discipline.Architectural)]
        Furnishing,
        [DataEnumConstantName((int)Beam)]
        [LocalizeEnumMember("Beam")]
        [DefaultDiscipline(Discipline.Architectural)]
        Beam,
        [DataEnumConstantName((int)Footing)]
        [LocalizeEnumMember("Footing")]
        [DefaultDiscipline(Discipline.Architectural)]
        Footing,
        [DataEnumConstantName((int)Roof)]
        [LocalizeEnumMember("Roof")]
        [DefaultDiscipline(Discipline.Architectural)]
        Roof,
        [DataEnumConstantName((int)Slab)]
        [LocalizeEnumMember("Slab")]
        [DefaultDiscipline(Discipline.Architectural)]
        Slab,
        /// <summary>
        /// StairFlight (7) and Stair (12) are separate members with their own localization keys.
        /// </summary>
        [DataEnumConstantName((int)StairFlight)]
        [LocalizeEnumMember("StairFlight")]
        [DefaultDiscipline(Discipline.Architectural)]
        StairFlight,
        [DataEnumConstantName((int)Wall)]
        [LocalizeEnumMember("Wall")]
        [DefaultDiscipline(Discipline.Architectural)]
        Wall,
        [DataEnumConstantName((int)Window)]
        [LocalizeEnumMember("Window")]
        [DefaultDiscipline(Discipline.Architectural)]
        Window,
        [DataEnumConstantName((int)Building)]
        [LocalizeEnumMember("Building")]
        [DefaultDiscipline(Discipline.Architectural)]
        Building,
        [DataEnumConstantName((int)BuildingStorey)]
        [LocalizeEnumMember("BuildingStorey")]
        [DefaultDiscipline(Discipline.Architectural)]
        BuildingStorey,
        [DataEnumConstantName((int)Stair)]
        [LocalizeEnumMember("Stair")]
        [DefaultDiscipline(Discipline.Architectural)]
        Stair,
        [DataEnumConstantName((int)Opening)]
        [LocalizeEnumMember("Opening")]
        [DefaultDiscipline(Discipline.Architectural)]
        Opening,
        [DataEnumConstantName((int)Space)]
        [LocalizeEnumMember("Space")]
        [DefaultDiscipline(Discipline.Architectural)]
        Space,
        [DataEnumConstantName((int)Railing)]
        [LocalizeEnumMember("Railing")]
        [DefaultDiscipline(Discipline.Architectural)]
        Railing,
        [DataEnumConstantName((int)Column)]
        [LocalizeEnumMember("Column")]
        [DefaultDiscipline(Discipline.Architectural)]
        Column,
        [DataEnumConstantName((int)Site)]
        [LocalizeEnumMember("Site")]
        [DefaultDiscipline(Discipline.Architectural)]
        Site,
        /// <summary>
        /// As the last member, with value 18, it is where new members can be appended without
        /// changing any existing number.
        /// </summary>
        [DataEnumConstantName((int)BuildingElement)]
        [LocalizeEnumMember("BuildingElement")]
        [DefaultDiscipline(Discipline.Architectural)]
        BuildingElement,
    }
}
