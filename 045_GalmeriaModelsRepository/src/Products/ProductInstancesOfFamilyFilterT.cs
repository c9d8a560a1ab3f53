/*
 * Filter that selects instances holding the predefined facade family T, with the depth-search flag
 * stored alongside.
 */
using Galmeria.ModelsRepository.PredefinedFamilies;
using System;

namespace Galmeria.ModelsRepository.Products
{
    public sealed class ProductInstancesOfFamilyFilterT<T> : IProductInstancesFilter where T : class, IPredefinedFamilyFacade
    {
        public ProductInstancesOfFamilyFilterT(bool depthSearch)
        {
            DepthSearch = depthSearch;
        }

        public Predicate<IReadOnlyProductInstance> Predicate => SelectPredicate;

        public bool DepthSearch { get; }

        /// <summary>
        /// Static because the choice depends only on T. No instance state is read.
        /// </summary>
        private static bool SelectPredicate(IReadOnlyProductInstance instance)
        {
            return instance.ContainsPredefinedFamilies<T>();
        }
    }
}
