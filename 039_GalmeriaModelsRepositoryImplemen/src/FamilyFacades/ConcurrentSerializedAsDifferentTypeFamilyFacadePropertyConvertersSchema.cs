/*
 * Precomputes one converter for each distinct pair of types that needs conversion in the
 * predefined family schema. The constructor flattens every predefined family description into its
 * properties. Properties whose serialized type equals the property type are skipped. The converter
 * provider is asked once per remaining distinct pair. Callers then fetch converters by type pair
 * through the generic GetConverter, or enumerate all of them.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema :
        IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
    {
        /// <summary>
        /// Built once in the constructor. Holds only pairs whose serialized type differs from the
        /// property type.
        /// </summary>
        private readonly ConstantDictionary<FamilyFacadePropertySerializationInfo,
            ISerializedAsDifferentTypeFamilyFacadePropertyConverter> _converters;

        public ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema(
            IConcurrentFamilyFacadeSchema familyFacadeSchema,
            IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider convertersProvider)
        {
            Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
            Guard.ThrowIf.Argument.IsNull(convertersProvider, nameof(convertersProvider));

            IEnumerable<IPredefinedFamilyPropertyDescription> descriptions =
                EnumeratePropertyDescriptions(familyFacadeSchema);

            _converters =
                CreateConverters(descriptions, convertersProvider);
        }

        /// <summary>
        /// Exposes each distinct converter once, even when several properties share the same type
        /// pair.
        /// </summary>
        public IEnumerable<ISerializedAsDifferentTypeFamilyFacadePropertyConverter> Converters => _converters.Values;

        /// <summary>
        /// Looks up by the same key used when building the index. A pair with no stored converter
        /// throws KeyNotFoundException. This includes identical types, which were never stored.
        /// </summary>
        public ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> GetConverter<TSerializedValue, TProperty>()
        {
            var serializationInfo = new FamilyFacadePropertySerializationInfo(typeof(TSerializedValue), typeof(TProperty));

            return _converters.TryGetValue(serializationInfo, out var converter)
                ? (ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>)converter
                : throw new KeyNotFoundException($"There is no converter from {typeof(TSerializedValue)} to {typeof(TProperty)}");
        }

        private static IEnumerable<IPredefinedFamilyPropertyDescription>
            EnumeratePropertyDescriptions(IConcurrentFamilyFacadeSchema facadeSchema)
        {
            // Flattens all predefined properties of all families into one sequence, in description
            // order.
            return facadeSchema.PredefinedFamilyDescriptions
                .AsEnumerable()
                .SelectMany(description => description.PredefinedProperties);
        }

        private static ConstantDictionary<FamilyFacadePropertySerializationInfo,
            ISerializedAsDifferentTypeFamilyFacadePropertyConverter>
            CreateConverters(IEnumerable<IPredefinedFamilyPropertyDescription>
                    descriptions,
                IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider convertersProvider)
        {
            ConstantDictionary<FamilyFacadePropertySerializationInfo,
                ISerializedAsDifferentTypeFamilyFacadePropertyConverter>.Builder
                converters =
                    ConstantDictionary.CreateBuilder<FamilyFacadePropertySerializationInfo,
                        ISerializedAsDifferentTypeFamilyFacadePropertyConverter>();

            foreach (IPredefinedFamilyPropertyDescription description in descriptions)
            {
                // Each description is cast to IFacadePropertyInformationProvider to reach its
                // property metadata. A description that does not implement it throws
                // InvalidCastException.
                var descriptionProvider = (IFacadePropertyInformationProvider)description;
                Type propertyType = descriptionProvider.PropertyInfo.PropertyType;

                Type serializedValueType = descriptionProvider.SerializedValueType;
                // Identical types need no conversion, so no converter is requested for them.
                if (serializedValueType == propertyType)
                {
                    continue;
                }

                var serializationInfo =
                    new FamilyFacadePropertySerializationInfo(serializedValueType, propertyType);
                // Later properties with an already-seen type pair reuse the stored converter
                // instead of calling the provider again.
                if (converters.ContainsKey(serializationInfo))
                {
                    continue;
                }

                ISerializedAsDifferentTypeFamilyFacadePropertyConverter converter =
                    convertersProvider.GetConverter(serializedValueType, propertyType);
                converters.Add(serializationInfo, converter);
            }

            // Freezes the builder into the read-only dictionary kept by the schema.
            return converters.MoveToConstant();
        }
    }
}
