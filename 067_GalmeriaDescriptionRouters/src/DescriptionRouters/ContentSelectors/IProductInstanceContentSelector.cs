/*
 * Selector handed to instance-router With callbacks; unlike IProductContentSelector, it offers
 * only SelectInstances.
 */
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.DescriptionRouters.DescriptionRouters.ContentSelectors;

public interface IProductInstanceContentSelector
{
    IProductItemContentSelector<TInstanceDescription> SelectInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription;
}
