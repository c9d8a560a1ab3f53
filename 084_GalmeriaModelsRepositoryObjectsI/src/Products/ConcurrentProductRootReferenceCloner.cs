/*
 * Marks the concurrent root-reference cloner for read-only products for one instance per matching
 * application lifetime scope; the base class supplies all behavior.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Objects.Implementation.Products
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentProductRootReferenceCloner : ConcurrentRootReferenceCloner<IReadOnlyProduct>
    {
    }
}
