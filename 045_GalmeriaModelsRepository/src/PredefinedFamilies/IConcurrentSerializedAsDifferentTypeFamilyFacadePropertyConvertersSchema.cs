/*
 * Gives a typed converter for a serialized type and property type pair, and enumerates all
 * converters in their untyped form.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using System.Collections.Generic;

    public interface IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
    {
        ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> GetConverter<TSerializedValue, TProperty>();

        IEnumerable<ISerializedAsDifferentTypeFamilyFacadePropertyConverter> Converters { get; }
    }
}
