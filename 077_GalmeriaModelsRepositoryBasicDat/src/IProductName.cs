using System.Collections.Generic;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Parameters for product list view in model
    /// </summary>
    [PredefinedFamilyAttribute("{22D9F224-0E4D-4A30-B420-DFFB5F9BBCA1}", "ProductName")]
    [NecessarilyFamily]
    [FacadeComparer(typeof(ProductNameEqualityComparer))]
    public interface IProductName : IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        /// <summary>
        /// Product List Name
        /// </summary>
        [FamilyProperty("Name", "ProductName", "ProductName")]
        string Name { get; }
    }
}
