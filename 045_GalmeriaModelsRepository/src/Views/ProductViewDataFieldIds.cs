using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// Schema locators for product view data.
    /// </summary>
    public static class ProductViewDataFieldIds
    {
        /// <summary>
        /// A collection of the families.
        /// </summary>
        public static readonly DataReferenceCollectionFieldId Families = ProductDataFieldIds.Families;
    }
}
