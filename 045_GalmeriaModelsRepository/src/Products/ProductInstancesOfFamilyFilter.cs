/*
 * Filter that selects instances containing the families of a given description. The depth-search
 * flag is passed through for the composition to use.
 */
using Galmeria.ModelsRepository.Families;
using System;

namespace Galmeria.ModelsRepository.Products
{
    public sealed class ProductInstancesOfFamilyFilter : IProductInstancesFilter
    {
        /// <summary>
        /// Set once in the constructor and never null, because the guard runs before the
        /// assignment.
        /// </summary>
        private readonly IFamilyDescription _repositoryFamilyDescription;

        public ProductInstancesOfFamilyFilter(IFamilyDescription repositoryFamilyDescription, bool depthSearch)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryFamilyDescription, nameof(repositoryFamilyDescription));

            _repositoryFamilyDescription = repositoryFamilyDescription;

            DepthSearch = depthSearch;
        }

        /// <summary>
        /// The method group is turned into a new delegate each time this property is read.
        /// </summary>
        public Predicate<IReadOnlyProductInstance> Predicate => SelectPredicate;

        public bool DepthSearch { get; }

        private bool SelectPredicate(IReadOnlyProductInstance instance)
        {
            // The decision is left to the instance's ContainsFamilies, applied to the stored
            // description.
            return instance.ContainsFamilies(_repositoryFamilyDescription);
        }
    }
}
