/*
 * Read-only product checks: whether a product is a repeater, and what name to show for it.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.Extensions;

namespace Galmeria.ModelsRepository.Products
{
    public static class ReadOnlyProductExtensions
    {
        public static bool IsRepeater(this IReadOnlyProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // All four facade families must be present and NestedInstances.TryGetSingle must
            // succeed. The && chain stops at the first failed check.
            return product.ContainsPredefinedFamilies<IPrototype>()
                && product.ContainsPredefinedFamilies<IAxis>()
                && product.ContainsPredefinedFamilies<ISpaceGraphicModel>()
                && product.ContainsPredefinedFamilies<IRepeatAlongAxisParameters>()
                && product.NestedInstances.TryGetSingle(out _);
        }

        public static string GetProductName(this IReadOnlyProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // The name family's Name is used when present. Otherwise the ProductId's string form
            // is returned, so the result comes from one of those two sources.
            return product.TryGetPredefinedFacade<IProductName>(out var family)
                ? family.Name
                : product.ProductId.ToString();
        }
    }
}
