using System;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.SpaceModel
{
    /// <summary>
    /// Provides extension methods to <see cref="IRepositoryAccess"/>
    /// </summary>
    public static class RepositoryAccessExtensions
    {
        /// <summary>
        /// Provides new product with name and type
        /// </summary>
        /// <param name="repositoryAccess">Repository in which a product is added</param>
        /// <param name="name">Name of product</param>
        /// <param name="productKind">Product kind</param>
        /// <returns>New product</returns>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> argument is null</exception>
        /// <exception cref="InvalidOperationException">Cannot add name or type family to product</exception>
        public static IProduct NewNamedProduct(this IRepositoryAccess repositoryAccess, string name, ProductKind? productKind)
        {
            // Both checks run before NewProduct, so invalid input never leaves a half-built
            // product in the repository.
            if(name is null)
                throw new ArgumentNullException(nameof(name));
            if(repositoryAccess is null)
                throw new ArgumentNullException(nameof(repositoryAccess));

            var product = repositoryAccess.NewProduct();

            // A fresh product should have no name family yet; failure to add it is treated as a
            // broken repository state and thrown.
            if (!product.TryAddPredefinedFamily<IProductName>(out var productNameFamilyFacade))
            {
                throw new InvalidOperationException("Family IProductName already added to product");
            }
            productNameFamilyFacade.EditableFacade().SetProperty(x => x.Name, name);

            // Without a kind the product is returned with only a name; no categorisation family is
            // added.
            if (!productKind.HasValue)
                return product;

            if (!product.TryAddPredefinedFamily<ICategorization>(out var productCategoryFamilyFacade))
            {
                throw new InvalidOperationException("Family ICategorization already added to product");
            }
            productCategoryFamilyFacade.EditableFacade().SetProperty(x => x.ProductKind, productKind.Value);

            return product;
        }
    }
}
