/*
 * Binds the ownership-aware reference cloner to product instances, with one instance shared per
 * matching application lifetime scope.
 */
using Galmeria.Cloning.Data;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Cloning;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class
    ConcurrentReadOnlyProductInstanceReferenceCloner : ConcurrentOwnershipReferenceCloner<IReadOnlyProductInstance>;
