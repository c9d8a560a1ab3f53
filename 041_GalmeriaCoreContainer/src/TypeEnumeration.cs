/*
 * Lazy, chainable filter over a sequence of types. Each filter method wraps the stored sequence in
 * a new deferred query, replaces it and returns the same instance, so calls mutate this object and
 * accumulate. Nothing runs until enumeration, and every enumeration reruns the whole chain,
 * including any throws added by ThrowIfNotAssignableTo.
 */
using System.Reflection;

using Guard;

namespace Galmeria.Core.Container
{
    public sealed class TypeEnumeration : IEnumerable<Type>
    {
        public TypeEnumeration(IEnumerable<Type> types)
        {
            Guard.ThrowIf.Argument.IsNull(types);
            
            _types = types;
        }

        private IEnumerable<Type> _types;

        public IEnumerator<Type> GetEnumerator() => _types.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public TypeEnumeration WithAttribute<TAttribute>()
            where TAttribute : Attribute
        {
            // Only attributes declared directly on the type count, since inherit is false.
            _types = _types.Where(t => t.GetCustomAttribute<TAttribute>(inherit: false) is not null);

            return this;
        }

        public TypeEnumeration WhereAssignableTo<T>() => WhereAssignableTo(typeof(T));
        
        public TypeEnumeration WhereAssignableTo(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            
            // For a sealed target the sequence becomes that type alone, regardless of earlier
            // filters; otherwise types assignable to it are kept.
            _types = type.IsSealed
                ? SingleElementAsEnumerable(type)
                : _types.Where(type.IsAssignableFrom);

            return this;
        }

        public TypeEnumeration ThrowIfNotAssignableTo<T>()
        {
            // Checks run lazily during enumeration; the first failing type throws
            // InvalidOperationException after earlier types have already been yielded.
            _types = _types.Select(type =>
            {
                ThrowIfTypeIsNotAssignableTo<T>(type);

                return type;
            });

            return this;
        }

        private static void ThrowIfTypeIsNotAssignableTo<T>(Type type)
        {
            if (!type.IsAssignableTo(typeof(T)))
            {
                throw new InvalidOperationException(
                    "Type " + type.FullName + " missing required base " + typeof(T).FullName);
            }
        }
       
        /// <summary>
        /// Iterator that wraps one type as a sequence.
        /// </summary>
        private static IEnumerable<Type> SingleElementAsEnumerable(Type item)
        {
            yield return item;
        }
    }
}
