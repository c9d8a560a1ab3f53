using System;

namespace Galmeria.DataEnum
{
    /// <summary>
    /// Marks an enum stored in the repository: <see cref="DataEnumId"/> is its stable type id (a GUID string).
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, Inherited = false)]
    public sealed class DataEnumAttribute : Attribute
    {
        public DataEnumAttribute(string id, bool canUseInCustomFamilies = false, bool isFlagsEnum = false, bool languageDependent = true)
        {
            DataEnumId = id;
            CanUseInCustomFamilies = canUseInCustomFamilies;
            IsFlagsEnum = isFlagsEnum;
            LanguageDependent = languageDependent;
        }

        public string DataEnumId { get; }

        public bool CanUseInCustomFamilies { get; }

        public bool IsFlagsEnum { get; }

        /// <summary>
        /// Whether the members' display texts depend on the UI language.
        /// </summary>
        public bool LanguageDependent { get; }
    }

    /// <summary>
    /// The stored number of an enum constant; it stays the same when members are reordered or renamed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public sealed class DataEnumConstantNameAttribute : Attribute
    {
        public DataEnumConstantNameAttribute(int id) => Id = id;

        public int Id { get; }
    }
}
