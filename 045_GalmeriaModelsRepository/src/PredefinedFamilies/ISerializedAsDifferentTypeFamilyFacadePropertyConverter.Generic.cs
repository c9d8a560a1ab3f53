/*
 * Typed two-way converter between a serialized value and a property value; the untyped base
 * exposes both Types.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    public interface ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
        : ISerializedAsDifferentTypeFamilyFacadePropertyConverter
    {
        TProperty FromSerializedValue(TSerializedValue value);

        TSerializedValue ToSerializedValue(TProperty value);
    }
}
