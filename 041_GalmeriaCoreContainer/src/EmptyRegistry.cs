using System.Reflection;

using Galmeria.Core.Container.Attributes;

using Guard;

namespace Galmeria.Core.Container
{
    /// <summary>
    ///     Merely holds a <see cref="ProvidesEmptyViaFieldAttribute"/> on class level for <typeparamref name="T"/> to
    ///     provide empty value based on <see cref="ProvidesEmptyViaFieldAttribute.EmptyFieldName"/>
    /// </summary>
    public static class EmptyRegistry<T>
    {
        /// <summary>
        /// Stores the value to be returned in case <see cref="Empty"/> is called. Holding the value gives best
        /// performance
        /// </summary>
        private static readonly T EmptyValue;

        /// <summary>
        /// Provides the value of the public static field named by <see cref="ProvidesEmptyViaFieldAttribute"/>.
        /// Throws if that value is null
        /// </summary>
        public static T Empty
        {
            get
            {
                // Copied to a local so the null check and the return read the same value.
                var empty = EmptyValue;

                // A field that exists but holds null is reported the same way as a missing
                // attribute, and this check runs on every access, not just once.
                return empty is null ? throw GetNotRegisteredException() : empty;
            }
        }

        private static InvalidOperationException GetNotRegisteredException() =>
            new($"No Empty field registered for {typeof(T)}. You can to register the empty-field with adding an {nameof(ProvidesEmptyViaFieldAttribute)} to the class");

        private static FieldInfo FindEmptyFieldInfoOrThrow(Type emptyProviderType)
        {
            // Only the attribute declared on T itself counts, because the attribute is not
            // inherited, so a derived class must carry its own.
            var providesEmptyViaFieldAttribute = emptyProviderType.GetCustomAttribute<ProvidesEmptyViaFieldAttribute>();

            if (providesEmptyViaFieldAttribute is null)
            {
                throw GetNotRegisteredException();
            }

            // The field must be public and static, since static fields are read with a null target
            // below.
            var emptyFieldInfo = emptyProviderType.GetField(providesEmptyViaFieldAttribute.EmptyFieldName,
                BindingFlags.Public | BindingFlags.Static);

            if (emptyFieldInfo is null)
            {
                throw new InvalidOperationException(
                    $"Field {providesEmptyViaFieldAttribute.EmptyFieldName} of type {emptyProviderType} does not exist or is not static or public");
            }

            return emptyFieldInfo;
        }
        
        /// <summary>
        /// Runs once per closed T. A missing attribute or field throws here, wrapped in
        /// TypeInitializationException, and every later access to the type fails the same way.
        /// </summary>
        static EmptyRegistry() => EmptyValue = (T?)FindEmptyFieldInfoOrThrow(typeof(T)).GetValue(null)!;
    }
}
