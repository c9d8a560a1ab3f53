namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// The converter between a stored value type and a facade property type.
/// </summary>
internal interface IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider
{
    ISerializedAsDifferentTypeFamilyFacadePropertyConverter GetConverter(Type serializedValueType, Type propertyType);
}
