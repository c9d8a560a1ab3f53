/*
 * Converts a ProductId property stored as a RepositoryObjectId. Reading rejects a null stored id
 * and wraps it, and writing returns the id's RepositoryObjectId.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    [SerializedAsDifferentTypeFamilyFacadePropertyConverter]
    sealed class ProductIdPropertyConverter : SerializedAsDifferentTypeFamilyFacadePropertyConverter<RepositoryObjectId, ProductId>
    {
        public override ProductId FromSerializedValue(RepositoryObjectId value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            return new ProductId(value);
        }

        /// <summary>
        /// There is no guard on this side; the returned id is whatever the ProductId holds.
        /// </summary>
        public override RepositoryObjectId ToSerializedValue(ProductId value) => value.RepositoryObjectId;
    }
}
