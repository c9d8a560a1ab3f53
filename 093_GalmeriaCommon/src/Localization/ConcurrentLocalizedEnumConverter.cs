using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Galmeria.Localization
{
    /// <summary>
    /// Turns enum values into their display texts as given by <see cref="LocalizeEnumMemberAttribute"/>
    /// and the enum's <see cref="LocalizeEnumAttribute"/>. Holds no mutable state, so it can be shared
    /// between threads.
    /// </summary>
    public sealed class ConcurrentLocalizedEnumConverter<T>
        where T : struct, Enum
    {
        private static readonly ResourceManager? ResourceManager = CreateResourceManager();

        /// <summary>
        /// A member without <see cref="LocalizeEnumMemberAttribute"/>, or whose resource key is missing,
        /// gives the member's name.
        /// </summary>
        public string Convert(T value)
        {
            string name = value.ToString();
            FieldInfo? field = typeof(T).GetField(name, BindingFlags.Public | BindingFlags.Static);
            LocalizeEnumMemberAttribute? attribute = field?.GetCustomAttribute<LocalizeEnumMemberAttribute>();

            if (attribute is null)
                return name;

            if (attribute.Mode != LocalizeMode.Localize)
                return attribute.Key;

            return ResourceManager?.GetString(attribute.Key, CultureInfo.CurrentUICulture) ?? attribute.Key;
        }

        private static ResourceManager? CreateResourceManager()
        {
            LocalizeEnumAttribute? attribute = typeof(T).GetCustomAttribute<LocalizeEnumAttribute>();
            return attribute is null ? null : new ResourceManager(attribute.ResourceManagerType);
        }
    }
}
