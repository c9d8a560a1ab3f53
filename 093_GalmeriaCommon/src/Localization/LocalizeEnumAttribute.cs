using System;

namespace Galmeria.Localization
{
    /// <summary>
    /// The resource class (a Strings designer type) that holds the texts of an enum, and the key of the
    /// enum's own display name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, Inherited = false)]
    public sealed class LocalizeEnumAttribute : Attribute
    {
        public LocalizeEnumAttribute(Type resourceManagerType, string localizeName)
        {
            ResourceManagerType = resourceManagerType;
            LocalizeName = localizeName;
        }

        public Type ResourceManagerType { get; }

        public string LocalizeName { get; }
    }

    /// <summary>
    /// The display text of an enum member: with <see cref="LocalizeMode.Localize"/> (default) <see cref="Key"/>
    /// is a resource key of the enum's <see cref="LocalizeEnumAttribute.ResourceManagerType"/>; with the
    /// other modes <see cref="Key"/> is the text itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public sealed class LocalizeEnumMemberAttribute : Attribute
    {
        public LocalizeEnumMemberAttribute(string key, LocalizeMode mode = LocalizeMode.Localize)
        {
            Key = key;
            Mode = mode;
        }

        public string Key { get; }

        public LocalizeMode Mode { get; }
    }

    public enum LocalizeMode
    {
        /// <summary>The key is looked up in the resources for the current UI culture.</summary>
        Localize,

        /// <summary>The key is the text in every culture (symbols such as "=" or "≥").</summary>
        CurrentCulture,

        /// <summary>The key is the text itself (a constant taken from the resources).</summary>
        Value
    }
}
