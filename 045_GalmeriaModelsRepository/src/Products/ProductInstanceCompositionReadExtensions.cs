/*
 * Read-only counterparts of the composition queries, returning enumerations of read-only instances
 * through the same filter classes. They also resolve the product behind any composition, whether
 * the composition is a product or an instance of one.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using System;
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.Products
{
    public static class ProductInstanceCompositionReadExtensions
    {
        /// <summary>
        /// Выбрать подмножество из вхождений в указанное вхождение относительно указанного узорв подтипа, если подтип не задан
        /// то ищется только у прописанных в указанном объекте
        /// </summary>
        public static IEnumerable<IReadOnlyProductInstance> GetInstancesOfProduct(this IReadOnlyProductInstanceComposition rootInstanceComposition, IReadOnlyProduct searchProduct,
            bool depthSearch)
        {
            // The read-only product is passed to the filter directly, with no AsReadOnly
            // conversion as in the editable version.
            Guard.ThrowIf.Argument.IsNull(searchProduct, nameof(searchProduct));
            Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));

            // The result type is IEnumerable, so callers should not assume a list they can modify.
            return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfProductFilter(searchProduct, depthSearch));
        }

        /// <summary>
        /// Получить вхождения (прописанные или вложенные) тех или иных семейств
        /// </summary>
        public static IEnumerable<IReadOnlyProductInstance> GetInstancesOfFamily(this IReadOnlyProductInstanceComposition rootInstanceComposition,
            IFamilyDescription searchRepositoryFamily, bool depthSearch)
        {
            Guard.ThrowIf.Argument.IsNull(searchRepositoryFamily, nameof(searchRepositoryFamily));
            Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));

            // Same family-description filter as in the editable queries, so both views select the
            // same instances.
            return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfFamilyFilter(searchRepositoryFamily, depthSearch));
        }

        public static IEnumerable<IReadOnlyProductInstance> GetInstancesOfFamily<T>(this IReadOnlyProductInstanceComposition rootInstanceComposition,
            bool depthSearch) where T : class, IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));

            // The family is fixed by the type argument, so no description or family object is
            // needed here.
            return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfFamilyFilterT<T>(depthSearch));
        }

        public static IReadOnlyProduct GetProduct(this IReadOnlyProductInstanceComposition productInstanceComposition)
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));

            // A product is its own product, and an instance yields the product it refers to. Any
            // other composition type throws. Because the product case is tested first, an object
            // that is both resolves to itself.
            return productInstanceComposition switch
            {
                IReadOnlyProduct product => product,
                IReadOnlyProductInstance instance => instance.Product,
                _ => throw new InvalidOperationException("Unkown composition type"),
            };
        }
    }
}
