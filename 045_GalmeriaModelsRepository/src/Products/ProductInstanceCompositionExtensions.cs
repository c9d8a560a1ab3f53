/*
 * Query helpers over an editable instance composition. Each one builds an IProductInstancesFilter,
 * either by product, by family description, by facade type, or by a pair of facade types. It hands
 * the filter to SelectProductInstances and returns the resulting list. The depthSearch flag is
 * carried inside the filter, so the composition decides how far down it looks. Null arguments are
 * rejected before any filter is built.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.Products
{
    public static class ProductInstanceCompositionExtensions
    {
        /// <summary>
        /// Выбрать подмножество из вхождений в указанное вхождение относительно указанного узорв подтипа, если подтип не задан
        /// то ищется только у прописанных в указанном объекте
        /// </summary>
        public static List<IProductInstance> GetInstancesOfProduct(this IProductInstanceComposition rootInstanceComposition, IProduct searchProduct,
            bool depthSearch)
        {
            // The search product is checked before the composition, so when both are null the
            // reported argument is searchProduct.
            Guard.ThrowIf.Argument.IsNull(searchProduct, nameof(searchProduct));
            Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));

            // The filter takes the read-only view of the product because filters work on read-only
            // instances. Matching is by ProductId.
            return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfProductFilter(searchProduct.AsReadOnly(), depthSearch));
        }

        /// <summary>
        /// Получить вхождения (прописанные или вложенные) тех или иных семейств
        /// </summary>
        public static List<IProductInstance> GetInstancesOfFamily(this IProductInstanceComposition rootInstanceComposition,
            IFamilyDescription searchRepositoryFamily, bool depthSearch)
        {
            // The family description is checked first, so it is named in the error when both
            // arguments are null.
            Guard.ThrowIf.Argument.IsNull(searchRepositoryFamily, nameof(searchRepositoryFamily));
            Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));

            // An instance is selected when it contains the described families, as
            // ProductInstancesOfFamilyFilter decides.
            return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfFamilyFilter(searchRepositoryFamily, depthSearch));
        }

        public static List<IProductInstance> GetInstancesOfFamily<T>(this IProductInstanceComposition rootInstanceComposition,
            bool depthSearch) where T : class, IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));

            // The facade type alone drives the filter, so no family object is needed here.
            return rootInstanceComposition.SelectProductInstances(new ProductInstancesOfFamilyFilterT<T>(depthSearch));
        }

        /// <summary>
        /// Получить вхождения (прописанные или вложенные) комбинаций семейств
        /// </summary>
        public static List<IProductInstance> GetInstancesOfFamiliesCombination<TFamilyFacade1, TFamilyFacade2>(this IProductInstanceComposition rootInstanceComposition,
            bool depthSearch) where TFamilyFacade1 : class, IPredefinedFamilyFacade where TFamilyFacade2 : class, IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(rootInstanceComposition, nameof(rootInstanceComposition));

            // Both facade families must be present on the same instance. An instance holding only
            // one of them is skipped.
            return rootInstanceComposition.SelectProductInstances(new ProductInstancesFilter(instance => instance.ContainsPredefinedFamilies<TFamilyFacade1>()
                    && instance.ContainsPredefinedFamilies<TFamilyFacade2>(),  depthSearch));
        }
    }
}
