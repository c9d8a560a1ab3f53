/*
 * Treats two read-only configurations as clones when their Id values are equal, without comparing
 * any content.
 */
using Galmeria.ModelsRepository.CloneComparer;
using Galmeria.ModelsRepository.Products;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Clone checker for <see cref="IReadOnlyConfiguration" /> objects.
    /// Just compares objects ids.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public sealed class ConcurrentReadOnlyConfigurationCloneComparer : ConcurrentObjectCloneComparer<IReadOnlyConfiguration>
    {
        /// <inheritdoc />
        protected override bool CompareObjects(
            IReadOnlyConfiguration sourceObject,
            IReadOnlyConfiguration destinationObject)
        {
            Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));
            Guard.ThrowIf.Argument.IsNull(destinationObject, nameof(destinationObject));

            // Equality goes through Id.Equals, so two distinct configuration objects with equal
            // ids count as the same configuration. Null arguments are rejected by the guards
            // above.
            return sourceObject.Id.Equals(destinationObject.Id);
        }
    }
}
