/*
 * Field identifiers used for product instance data: the product reference, the transient family
 * collection and the family collection.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Products
{
    public static class ProductInstanceDataFieldIds
    {
        public static readonly DataReferenceFieldId Product = new(nameof(Product));

        /// <summary>
        /// The identifier text is "FamilyInstances", not the field name TransientFamilies.
        /// </summary>
        public static readonly TransientReferenceCollectionFieldId TransientFamilies = new("FamilyInstances");

        /// <summary>
        /// Shares the identifier object of the product's Families field, so instances and products
        /// address families under one id.
        /// </summary>
        public static readonly DataReferenceCollectionFieldId Families = ProductDataFieldIds.Families;
    }
}
