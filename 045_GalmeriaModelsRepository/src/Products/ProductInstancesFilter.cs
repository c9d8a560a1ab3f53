/*
 * Filter built from any caller-supplied predicate plus the depth-search flag.
 */
using System;

namespace Galmeria.ModelsRepository.Products
{
    public sealed class ProductInstancesFilter : IProductInstancesFilter
    {
        public ProductInstancesFilter(Predicate<IReadOnlyProductInstance> selectFilter, bool depthSearch)
        {
            // A null predicate is rejected here, so Predicate is never null once the filter
            // exists.
            Guard.ThrowIf.Argument.IsNull(selectFilter, nameof(selectFilter));

            Predicate = selectFilter;
            DepthSearch = depthSearch;
        }

        public Predicate<IReadOnlyProductInstance> Predicate { get; }

        public bool DepthSearch { get; }
    }
}
