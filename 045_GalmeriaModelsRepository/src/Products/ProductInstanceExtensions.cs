/*
 * Graphic and naming helpers for editable product instances, mirroring the product helpers. The
 * compressible graphic family is tried before the plain one.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Products
{
    public static class ProductInstanceExtensions
    {
        /// <summary>
        /// The lookup order matches the product version. An instance with both families yields the
        /// compressible one as IStaticGraphicBase, and with neither it returns false and default.
        /// </summary>
        public static bool TryGetStaticGraphicsBase(this IProductInstance productInstance, out ProductInstancePredefinedFamily<IStaticGraphicBase> graphicBase)
        {
            Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

            graphicBase = default;

            if (productInstance.TryGetPredefinedFamily<IStaticGraphicCompressible>(out var compressible))
            {
                graphicBase = compressible.AsPredefined<IStaticGraphicBase>();
                return true;
            }

            if (productInstance.TryGetPredefinedFamily<IStaticGraphic>(out var graphic))
            {
                graphicBase = graphic.AsPredefined<IStaticGraphicBase>();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Delegates to the read-only view, which falls back to the product's id when no name
        /// family is present.
        /// </summary>
        public static string GetProductInstanceName(this IProductInstance productInstance)
        {
            Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

            return productInstance.AsReadOnly().GetProductInstanceName();
        }
    }
}
