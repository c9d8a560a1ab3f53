/*
 * Filter that selects instances referring to a given product, compared by product id, with a
 * depth-search flag.
 */
using System;

namespace Galmeria.ModelsRepository.Products
{
    public sealed class ProductInstancesOfProductFilter : IProductInstancesFilter
    {
        /// <summary>
        /// Despite its name, this field holds the product being searched for, not an instance.
        /// </summary>
        private readonly IReadOnlyProduct _productInstance;

        public ProductInstancesOfProductFilter(IReadOnlyProduct product, bool depthSearch)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            _productInstance = product;

            DepthSearch = depthSearch;
        }

        public Predicate<IReadOnlyProductInstance> Predicate => SelectPredicate;

        public bool DepthSearch { get; }

        private bool SelectPredicate(IReadOnlyProductInstance instance)
        {
            // The comparison is by ProductId rather than by reference, so two product objects with
            // the same id match alike.
            return instance.Product.ProductId == _productInstance.ProductId;
        }
    }
}
