using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Implementation.Products;

/// <summary>
/// Called while a product instance is being added to a view, after the validators have passed.
/// </summary>
internal interface IProductInsertionHook
{
    void OnProductAdding(IProductInstance productInstance, IProductView productView);
}
