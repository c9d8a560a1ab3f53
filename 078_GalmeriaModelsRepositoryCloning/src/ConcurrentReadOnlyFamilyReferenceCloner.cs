/*
 * Binds the ownership-aware reference cloner to families, with one instance per matching
 * application lifetime scope.
 */
using Galmeria.Cloning.Data;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.Cloning;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentReadOnlyFamilyReferenceCloner : ConcurrentOwnershipReferenceCloner<IReadOnlyFamily>;
