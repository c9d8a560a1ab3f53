/*
 * Restores a deprecated product by removing every IDeprecatedObject predefined family from it. It
 * then walks the product's instances in pre-order and collects the ids of nested products that are
 * themselves deprecated. Each collected product is opened through the cloning access with the
 * Deprecated strategy and cleared the same way. All ids are collected before any nested product is
 * opened.
 */
namespace Galmeria.ModelsRepository.Products
{
    using System;
    using System.Collections.Generic;
    using Galmeria.ModelsRepository.BasicData;
    using Galmeria.ModelsRepository.Connection;
    using Galmeria.ModelsRepository.DataProvider;
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using Galmeria.Collections.WriteProtected.Constant.Set;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProductRestorer
        : ConcurrentSpecificDeprecatableRestorerBase<IProduct>
    {
        public ConcurrentProductRestorer(
            IProductTraverser productTraverser)
        {
            Guard.ThrowIf.Argument.IsNull(productTraverser, nameof(productTraverser));

            _productTraverser = productTraverser;
        }

        private readonly IProductTraverser _productTraverser;

        protected override void Restore(ICloningRepositoryAccess access, IProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(access, nameof(access));
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            RestoreProduct(product);
            var nestedProductIds = GetDeprecatedNestedProductIds(product);
            RestoreNestedProductsIfNeed(access, nestedProductIds);
        }

        private static void RestoreProduct(IProduct product)
        {
            // The loop repeats until no IDeprecatedObject family remains, so a product carrying
            // several such families is fully cleared. It depends on each TryRemoveFamily call
            // removing the family just found.
            while (product.TryGetPredefinedFamily<IDeprecatedObject>(
                       out var deprecatedObject))
            {
                product.TryRemoveFamily(deprecatedObject);
            }
        }

        private static void RestoreNestedProductsIfNeed(
            ICloningRepositoryAccess writeAccess,
            ConstantSet<ProductId> nestedProductIds)
        {
            foreach (var nestedProductId in nestedProductIds)
            {
                // Products are opened with ObjectAccessStrategy.Deprecated because every id here
                // belongs to a deprecated product. If one cannot be opened, an
                // InvalidOperationException naming its id stops the loop.
                if (!writeAccess.TryGetObject<IProduct>(
                        nestedProductId.AsUntyped(),
                        out var nestedProduct,
                        ObjectAccessStrategy.Deprecated))
                {
                    throw new InvalidOperationException($"Can't open product by {nestedProductId}");
                }

                // Only this product's own families are cleared here; deeper deprecated products
                // were already collected by the traversal from the root.
                RestoreProduct(nestedProduct);
            }
        }

        private ConstantSet<ProductId> GetDeprecatedNestedProductIds(IProduct product)
        {
            var nestedProductIds = ConstantSet.CreateBuilder<ProductId>();
            _productTraverser.PreorderTraversal(
                product.AsReadOnly(),
                new PreOrderTraverseFlowController(
                    productInstance =>
                    {
                        var instanceProduct = productInstance.GetProduct();
                        if (instanceProduct.Deprecated)
                        {
                            // A deprecated product reached through several instances is added to
                            // the set builder each time it is reached.
                            nestedProductIds.Add(instanceProduct.Id);
                        }

                        // Nested nodes are always visited, so a deprecated product below a
                        // non-deprecated one is still found.
                        return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
                    }));

            return nestedProductIds.MoveToConstant();
        }
    }
}
