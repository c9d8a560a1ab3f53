using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Schema locators for product data.
    /// </summary>
    public static class ProductDataFieldIds
    {
        /// <summary>
        /// A collection of the product instances.
        /// </summary>
        public static readonly DataReferenceCollectionFieldId ProductInstances =
            new ("NestedInstances");

        /// <summary>
        /// A collection of the families.
        /// </summary>
        public static readonly DataReferenceCollectionFieldId Families = new ("FamilyInstances");

        /// <summary>
        /// A collection of the product views.
        /// </summary>
        public static readonly DataReferenceCollectionFieldId Views = new("ModelViews");

        /// <summary>
        /// The name of the product.
        /// </summary>
        public static readonly DataValueFieldId ProductName = new(nameof(ProductName));

        /// <summary>
        /// The code of the product.
        /// </summary>
        public static readonly DataValueFieldId ProductCode = new(nameof(ProductCode));

        /// <summary>
        /// The manufacturer of the product.
        /// </summary>
        public static readonly DataValueFieldId Manufacturer = new(nameof(Manufacturer));

        /// <summary>
        /// <see langword="true"/> if product is exclusive.
        /// </summary>
        public static readonly DataValueFieldId ExclusiveProduct = new(nameof(ExclusiveProduct));
    }
}
