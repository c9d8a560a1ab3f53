using Galmeria.Extensions;
using Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    internal sealed partial class ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider
    {
        /// <summary>
        /// A value stored as its own type passes through unchanged; any other pair needs one of the
        /// injected element converters. Collections of collections are refused.
        /// </summary>
        private ISerializedAsDifferentTypeFamilyFacadePropertyConverter GetSingleValueConverter(Type serializedValueType, Type propertyType)
        {
            ThrowIfCollectionType(serializedValueType);
            ThrowIfCollectionType(propertyType);

            if (serializedValueType == propertyType)
            {
                return CreateReturningSameValueConverter(propertyType);
            }

            return _singleValueConverters.TryGetValue(new FamilyFacadePropertySerializationInfo(serializedValueType, propertyType), out var converter)
                ? converter
                : throw new NotSupportedException($"There is no converter from {serializedValueType} to {propertyType}.");
        }
    }
}
