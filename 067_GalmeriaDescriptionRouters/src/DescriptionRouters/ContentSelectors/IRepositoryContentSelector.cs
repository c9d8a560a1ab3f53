/*
 * Given to repository-router With callbacks; SelectProducts yields a chainable selector over one
 * product description class.
 */
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.DescriptionRouters.DescriptionRouters.ContentSelectors;

public interface IRepositoryContentSelector
{
    IProductContentSelector<TProductData> SelectProducts<TProductData>()
        where TProductData : class, IProductDescription;
}
