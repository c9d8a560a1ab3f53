/*
 * Insertion validator that rejects a new product marked Deprecated. The check depends only on that
 * flag of the new product.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Products;
using System.Diagnostics.CodeAnalysis;
using static Galmeria.ModelsRepository.Implementation.Resources.Strings;

namespace Galmeria.ModelsRepository.Implementation.Products;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class InsertedProductAvailabilityChecker : IProductInsertionValidator
{
    public bool CanAddProduct(IReadOnlyProduct destinationProduct, IReadOnlyProduct newProduct, [NotNullWhen(false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(newProduct);

        if (newProduct.Deprecated)
        {
            // The message is a resource string formatted with the product's name. It is returned
            // through the out parameter, and false is returned.
            errorDescription = CannotInsertDeprecatedProduct(newProduct.GetProductName());
            return false;
        }

        errorDescription = null;
        return true;
    }
}
