/*
 * Resolves converters between a serialized value type and a facade property type. The constructor
 * indexes the injected single-value converters by their (serialized type, property type) pair.
 * GetConverter then chooses one of three paths. If both types are IReadOnlyList<>, it builds a
 * ListPropertyConverter around an element converter. If both are IReadOnlyDictionary<,>, it builds
 * a DictionaryPropertyConverter around a key and a value converter. Otherwise it falls back to the
 * single-value lookup. List and dictionary converters are built by reflection on each call and are
 * not stored in the index.
 */
using Galmeria.Extensions;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed partial class ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider :
        IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider
    {
        /// <summary>
        /// Keyed by the pair of serialized value type and property type, so one converter is found
        /// per exact type pair. Filled once in the constructor and read-only afterwards.
        /// </summary>
        private readonly ConstantDictionary<FamilyFacadePropertySerializationInfo,
            ISerializedAsDifferentTypeFamilyFacadePropertyConverter> _singleValueConverters;

        public ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider(
            IEnumerable<ISerializedAsDifferentTypeFamilyFacadePropertyConverter> singleValueConverters)
        {
            Guard.ThrowIf.Argument.IsNull(singleValueConverters, nameof(singleValueConverters));

            // Each converter supplies its own key from its SerializedValueType and PropertyType,
            // and the converter itself becomes the value.
            _singleValueConverters = singleValueConverters.ToConstantDictionary(
                converter =>
                {
                    return new FamilyFacadePropertySerializationInfo(converter.SerializedValueType,
                        converter.PropertyType);
                },
                converter =>
                {
                    return converter;
                });
        }

        /// <summary>
        /// The list test runs before the dictionary test, and both need the two types to have the
        /// same shape. A list serialized into a dictionary property therefore goes to the
        /// single-value lookup. Example: IReadOnlyList&lt;string&gt; to IReadOnlyList&lt;Guid&gt;
        /// yields ListPropertyConverter&lt;string, Guid&gt;, which wraps the single-value converter
        /// for string to Guid.
        /// </summary>
        public ISerializedAsDifferentTypeFamilyFacadePropertyConverter GetConverter(Type serializedValueType,
            Type propertyType)
        {
            Guard.ThrowIf.Argument.IsNull(serializedValueType, nameof(serializedValueType));
            Guard.ThrowIf.Argument.IsNull(propertyType, nameof(propertyType));

            if (IsListConversion(serializedValueType, propertyType))
            {
                return CreateListConverter(serializedValueType, propertyType);
            }
            else if (IsDictionaryConversion(serializedValueType, propertyType))
            {
                return CreateDictionaryConverter(serializedValueType, propertyType);
            }
            else
            {
                return GetSingleValueConverter(serializedValueType, propertyType);
            }
        }

        private static bool IsList(Type type)
        {
            // Only the exact IReadOnlyList<> interface matches. A concrete List<int> has the
            // generic definition List<>, so it is not treated as a list here.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyList<>);
        }

        private static bool IsListConversion(Type serializedValueType, Type propertyType)
        {
            return IsList(serializedValueType) && IsList(propertyType);
        }

        private static bool IsDictionary(Type type)
        {
            // As with IsList, only the IReadOnlyDictionary<,> interface itself matches, not
            // Dictionary<,> or other implementations.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>);
        }

        private static bool IsDictionaryConversion(Type serializedValueType, Type propertyType)
        {
            return IsDictionary(serializedValueType) && IsDictionary(propertyType);
        }

        /// <summary>
        /// Throws NotSupportedException whenever IsEnumerableExceptingString reports the type as an
        /// enumerable, which keeps element types from being collections themselves.
        /// </summary>
        private static void ThrowIfCollectionType(Type type)
        {
            if (type.IsEnumerableExceptingString())
            {
                throw new NotSupportedException("Nested collections are not supported.");
            }
        }

        /// <summary>
        /// Closes ReturningSameValuePropertyConverter&lt;&gt; over the property type and creates it
        /// through its parameterless constructor, then casts it to the non-generic converter
        /// interface.
        /// </summary>
        private static ISerializedAsDifferentTypeFamilyFacadePropertyConverter
            CreateReturningSameValueConverter(Type propertyType)
        {
            var converterType =
                typeof(ReturningSameValuePropertyConverter<>).MakeGenericType(propertyType);

            Guard.ThrowIf.Variable.IsNull(converterType, nameof(converterType));

            var converter = Activator.CreateInstance(converterType);

            Guard.ThrowIf.Variable.IsNull(converter, nameof(converter));

            return (ISerializedAsDifferentTypeFamilyFacadePropertyConverter)converter;
        }

        private ISerializedAsDifferentTypeFamilyFacadePropertyConverter CreateListConverter(Type serializedListType,
            Type listType)
        {
            // Element types are the single generic argument of each IReadOnlyList<>.
            Type serializedValueType = serializedListType.GetGenericArguments()[0];
            Type propertyType = listType.GetGenericArguments()[0];

            Type listConverterType = typeof(ListPropertyConverter<,>).MakeGenericType(serializedValueType, propertyType);

            Guard.ThrowIf.Variable.IsNull(listConverterType, nameof(listConverterType));

            // The element converter comes from the single-value path, not from GetConverter, so a
            // list of lists is not unwrapped recursively.
            ISerializedAsDifferentTypeFamilyFacadePropertyConverter valueConverter =
                GetSingleValueConverter(serializedValueType, propertyType);

            // The element converter is passed as the constructor argument of the closed
            // ListPropertyConverter.
            var converter = Activator.CreateInstance(listConverterType, valueConverter);

            Guard.ThrowIf.Variable.IsNull(converter, nameof(converter));

            return (ISerializedAsDifferentTypeFamilyFacadePropertyConverter)converter;
        }

        private ISerializedAsDifferentTypeFamilyFacadePropertyConverter CreateDictionaryConverter(
            Type serializedDictionaryType, Type dictionaryType)
        {
            // Index 0 is the key type and index 1 is the value type, for both the serialized and
            // the property dictionary.
            Type serializedKeyType = serializedDictionaryType.GetGenericArguments()[0];
            Type serializedValueType = serializedDictionaryType.GetGenericArguments()[1];
            Type keyType = dictionaryType.GetGenericArguments()[0];
            Type valueType = dictionaryType.GetGenericArguments()[1];

            // The type arguments are ordered serialized key, serialized value, key, value. This
            // order must match the generic parameters of DictionaryPropertyConverter.
            Type dictionaryConverterType =
                typeof(DictionaryPropertyConverter<,,,>).MakeGenericType(serializedKeyType, serializedValueType,
                    keyType, valueType);

            Guard.ThrowIf.Variable.IsNull(dictionaryConverterType, nameof(dictionaryConverterType));

            // Keys and values are converted independently, each through the single-value path.
            ISerializedAsDifferentTypeFamilyFacadePropertyConverter keyConverter =
                GetSingleValueConverter(serializedKeyType, keyType);

            ISerializedAsDifferentTypeFamilyFacadePropertyConverter valueConverter =
                GetSingleValueConverter(serializedValueType, valueType);

            // The constructor arguments are passed as key converter first, then value converter.
            var converter = Activator.CreateInstance(dictionaryConverterType, keyConverter, valueConverter);

            Guard.ThrowIf.Variable.IsNull(converter, nameof(converter));

            return (ISerializedAsDifferentTypeFamilyFacadePropertyConverter)converter;
        }
    }
}
