using System.Collections.Generic;
using Galmeria.ObjectsClassification;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.CommonValueObjects;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// View parameters for setting up filters in the product model subviews
    /// </summary>
    [PredefinedFamilyAttribute("{AAE4389E-5EB4-491c-8566-F4924BDB33A0}", "ClassififcationFilters")]
    [FacadeComparer(typeof(ProductViewFiltersEqualityComparer))]
    public interface IProductViewFilters : IViewDocumentFilter, IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Excluded classifications
        /// </summary>
        [FamilyProperty("ExcludedClassifications", "IncludedClassifications", "ViewParameters")]
        IReadOnlyList<Classification> ExcludedClassifications { get; }

        /// <summary>
        /// Excluded disciplines
        /// </summary>
        [FamilyProperty("ExcludedDisciplines", "IncludedDisciplines", "ViewParameters")]
        IReadOnlyList<Discipline> ExcludedDisciplines { get; }
    }
}
