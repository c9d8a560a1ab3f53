/*
 * Gives the display name of a read-only product instance.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.Products
{
    public static class ReadOnlyProductInstanceExtensions
    {
        public static string GetProductInstanceName(this IReadOnlyProductInstance productInstance)
        {
            Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

            // The fallback uses the id of the instance's product, so unnamed instances of one
            // product all get the same text.
            return productInstance.TryGetPredefinedFacade<IProductName>(out var family)
                ? family.Name
                : productInstance.Product.ProductId.ToString();
        }
    }
}
