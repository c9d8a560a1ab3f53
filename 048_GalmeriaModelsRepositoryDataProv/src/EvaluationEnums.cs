/*
 * Enums for family lookup and comparisons. FamilyLocation picks where element selection looks and
 * AbsenceFamilyLocation is a two-member variant. ComparisonOperator lists 18 operators numbered
 * 0–17. Every member is tagged with a DataEnumConstantName number that matches its declaration
 * position, so renumbering an existing member changes the number attached to it.
 */
using Galmeria.DataEnum;
using Galmeria.Localization;
using Galmeria.ModelsRepository.DataProvider.Resources;

namespace Galmeria.ModelsRepository.DataProvider
{
    /// <summary>
    /// Тип способа выборки элементов работы
    /// </summary>
    [LocalizeEnum(typeof(Strings), nameof(Strings.FamilyLocation))]
    [DataEnum("54DAD7B5-38FE-433E-B575-747915A9E7A3")]
    public enum FamilyLocation
    {
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("Self")]
        Self,
        [DataEnumConstantName(1)]
        [LocalizeEnumMember("AnyLevel")]
        AnyLevel,
        [DataEnumConstantName(2)]
        [LocalizeEnumMember("ParentAnyLevel")]
        ParentAnyLevel,
        /// <summary>
        /// SpecificLevel holds number 3 and is the last FamilyLocation member.
        /// </summary>
        [DataEnumConstantName(3)]
        [LocalizeEnumMember("SpecificLevel")]
        SpecificLevel
    }

    /// <summary>
    /// Типы, определяющие способ сравнения элементов
    /// </summary>
    [LocalizeEnum(typeof (Strings), nameof(Strings.ComparisonOperator))]
    [DataEnum("D443585F-0537-4B9C-AD85-EF60EFC66032")]
    public enum ComparisonOperator
    {
        /// <summary>
        /// NotSpecified is both the first member and DataEnum number 0, so an unassigned
        /// ComparisonOperator (the enum's default) reads as NotSpecified.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("NotSpecified")]
        NotSpecified,
        /// <summary>
        /// The relational operators from Equal through LessOrEqual pass the symbol itself with
        /// LocalizeMode.CurrentCulture, while the word-named members below pass a key only.
        /// </summary>
        [DataEnumConstantName(1)]
        [LocalizeEnumMember("=", LocalizeMode.CurrentCulture)]
        Equal,
        [DataEnumConstantName(2)]
        [LocalizeEnumMember("≠", LocalizeMode.CurrentCulture)]
        NotEqual,
        /// <summary>
        /// Greater and Less are shown with the ≻ and ≺ characters, not with the ASCII &gt; and
        /// &lt;.
        /// </summary>
        [DataEnumConstantName(3)]
        [LocalizeEnumMember("≻", LocalizeMode.CurrentCulture)]
        Greater,
        [DataEnumConstantName(4)]
        [LocalizeEnumMember("≺", LocalizeMode.CurrentCulture)]
        Less,
        [DataEnumConstantName(5)]
        [LocalizeEnumMember("≥", LocalizeMode.CurrentCulture)]
        GreaterOrEqual,
        [DataEnumConstantName(6)]
        [LocalizeEnumMember("≤", LocalizeMode.CurrentCulture)]
        LessOrEqual,
        /// <summary>
        /// Contains through NotExactPlaceContains come as positive/negated pairs with consecutive
        /// numbers 7–16, the positive form first.
        /// </summary>
        [DataEnumConstantName(7)]
        [LocalizeEnumMember("Contains")]
        Contains,
        [DataEnumConstantName(8)]
        [LocalizeEnumMember("DoesNotContain")]
        NotContains,
        [DataEnumConstantName(9)]
        [LocalizeEnumMember("StartsWith")]
        StartsWith,
        [DataEnumConstantName(10)]
        [LocalizeEnumMember("DoesNotStartWith")]
        DoesNotStartWith,
        [DataEnumConstantName(11)]
        [LocalizeEnumMember("EndsWith")]
        EndsWith,
        [DataEnumConstantName(12)]
        [LocalizeEnumMember("DoesNotEndWith")]
        DoesNotEndWith,
        [DataEnumConstantName(13)]
        [LocalizeEnumMember("ElementAt")]
        ElementAt,
        [DataEnumConstantName(14)]
        [LocalizeEnumMember("NotElementAt")]
        NotElementAt,
        [DataEnumConstantName(15)]
        [LocalizeEnumMember("ExactPlaceContains")]
        ExactPlaceContains,
        [DataEnumConstantName(16)]
        [LocalizeEnumMember("NotExactPlaceContains")]
        NotExactPlaceContains,
        /// <summary>
        /// LogicalAnd, number 17, is the last member; appending after it leaves every existing
        /// number unchanged.
        /// </summary>
        [DataEnumConstantName(17)]
        [LocalizeEnumMember("LogicalAnd")]
        LogicalAnd
    }

    /// <summary>
    /// This enum has its own DataEnum identifier. Its Self shares the name and number 0 with
    /// FamilyLocation.Self, but the two types do not convert implicitly.
    /// </summary>
    [LocalizeEnum(typeof(Strings), nameof(Strings.AbsenceFamilyLocation))]
    [DataEnum("9107A74D-B7D3-40B8-BB32-29616FC2F6B9")]
    public enum AbsenceFamilyLocation
    {
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("Self")]
        Self,
        [DataEnumConstantName(1)]
        [LocalizeEnumMember("AllLevels")]
        AllLevels
    }
}
