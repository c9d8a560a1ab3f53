/*
 * Marks the concurrent root-reference cloner for read-only custom family descriptions for one
 * instance per matching application lifetime scope; the base class supplies all behavior.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentCustomFamilyDescriptionCloner : ConcurrentRootReferenceCloner<IReadOnlyCustomFamilyDescription>
    {
    }
}
