/*
 * Converts a ProductInstanceId property stored as an untyped InstanceId, wrapping the stored id on
 * read and returning AsUntyped on write, with no argument checks in either direction.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    [SerializedAsDifferentTypeFamilyFacadePropertyConverter]
    sealed class ProductInstanceIdPropertyConverter : SerializedAsDifferentTypeFamilyFacadePropertyConverter<InstanceId, ProductInstanceId>
    {
        public override ProductInstanceId FromSerializedValue(InstanceId value) => new ProductInstanceId(value);

        public override InstanceId ToSerializedValue(ProductInstanceId value) => value.AsUntyped();
    }
}
