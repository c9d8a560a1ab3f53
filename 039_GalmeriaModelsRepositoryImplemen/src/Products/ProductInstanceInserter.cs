/*
 * Adds an instance of one product to another in two phases. First it runs the validators in list
 * order and stops at the first refusal, returning its message and no instance. Only when all
 * validators pass does it create the instance in the destination, then it runs every insertion
 * hook with the instance and the view.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Implementation.Products;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProductInstanceInserter : IProductInstanceInserter
{
    private readonly IReadOnlyList<IProductInsertionValidator> _insertionValidators;
    private readonly IReadOnlyList<IProductInsertionHook> _insertionHooks;

    public ProductInstanceInserter(IReadOnlyList<IProductInsertionValidator> insertionValidators, IReadOnlyList<IProductInsertionHook> insertionHooks)
    {
        Guard.ThrowIf.Argument.IsNull(insertionHooks);
        Guard.ThrowIf.Argument.IsNull(insertionValidators);

        _insertionValidators = insertionValidators;
        _insertionHooks = insertionHooks;
    }

    public bool TryAddProductInstance(IProduct destinationProduct, IProduct instantiatedProduct, IProductView productView, [NotNullWhen(true)] out IProductInstance? productInstance, [NotNullWhen(false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(productView);
        Guard.ThrowIf.Argument.IsNull(instantiatedProduct);
        Guard.ThrowIf.Argument.IsNull(destinationProduct);

        // Validators see read-only views of both products. Once one refuses, the remaining
        // validators do not run and nothing is created.
        foreach (var insertionValidator in _insertionValidators)
        {
            if (!insertionValidator.CanAddProduct(destinationProduct.AsReadOnly(), instantiatedProduct.AsReadOnly(), out errorDescription))
            {
                productInstance = null;
                return false;
            }
        }

        // The instance is created only after every validator has passed.
        productInstance = destinationProduct.NewProductInstance(instantiatedProduct);

        HandleInsertedProductInstance(productInstance, productView);
        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Hooks run in list order on an instance that already exists in the destination, so a later
    /// hook runs after an earlier one's edits.
    /// </summary>
    private void HandleInsertedProductInstance(IProductInstance instantiatedProductInstance, IProductView productView)
    {
        foreach (var hook in _insertionHooks)
        {
            hook.OnProductAdding(instantiatedProductInstance, productView);
        }
    }
}
