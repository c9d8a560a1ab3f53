/*
 * Tries to add an instance of instantiatedProduct, using productView, into destinationProduct. On
 * success productInstance is non-null; on failure errorDescription is non-null.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Products
{
    public interface IProductInstanceInserter
    {
        bool TryAddProductInstance(IProduct destinationProduct,
                                              IProduct instantiatedProduct,
                                              IProductView productView,
                                              [MaybeNullWhen(false)] out IProductInstance productInstance,
                                              [MaybeNullWhen(true)] out string errorDescription);
    }
}
