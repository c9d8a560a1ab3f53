/*
 * Tells whether newProduct may be added into destinationProduct; when the result is false,
 * errorDescription is non-null.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Products
{
    public interface IProductInsertionValidator
    {
        bool CanAddProduct(IReadOnlyProduct destinationProduct, 
                           IReadOnlyProduct newProduct, [MaybeNullWhen(true)] out string errorDescription);
    }
}
