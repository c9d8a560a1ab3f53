/*
 * Insertion validator that refuses to insert a product when doing so would nest the destination
 * inside itself. It walks the new product's structure in preorder through the injected traverser
 * and fails on the first node that is the destination or an instance of it.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Products;
using System.Diagnostics.CodeAnalysis;
using static Galmeria.ModelsRepository.Implementation.Resources.Strings;

namespace Galmeria.ModelsRepository.Implementation.Products;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProductCyclicDependenceChecker : IProductInsertionValidator
{
    private readonly IProductTraverser _productTraverser;

    public ProductCyclicDependenceChecker(IProductTraverser productTraverser)
    {
        Guard.ThrowIf.Argument.IsNull(productTraverser);
        _productTraverser = productTraverser;
    }

    public bool CanAddProduct(IReadOnlyProduct destinationProduct, IReadOnlyProduct newProduct, [NotNullWhen(false)] out string? errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(newProduct);
        Guard.ThrowIf.Argument.IsNull(destinationProduct);

        bool cycleDetected = false;

        // The callback sets the flag and stops the whole traversal at the first match; any other
        // node lets the walk descend.
        _productTraverser.PreorderTraversal(newProduct, node =>
        {
            // For example, inserting N into D, where N contains an instance of D, matches here,
            // because D would end up nested inside itself.
            if ((node is IReadOnlyProductInstance productInstance && destinationProduct.Equals(productInstance.Product))
                || (node is IReadOnlyProduct product && destinationProduct.Equals(product)))
            {
                cycleDetected = true;
                return PreOrderTraverseControlFlowStatement.BreakTraverse;
            }

            return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
        });

        if (cycleDetected)
        {
            errorDescription = CyclicDependenceDetected;
            return false;
        }

        errorDescription = null;
        return true;
    }
}
