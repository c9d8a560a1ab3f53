/*
 * Finds the object in a destination configuration that matches a source repository object by its
 * data object id. It reports false and leaves no object when the configuration has none.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using ModelsRepositoryClone = Galmeria.ModelsRepository.CloneComparer;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Clone translator for a configuration.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public sealed class ConcurrentConfigurationCloneTranslator : ModelsRepositoryClone.ConcurrentObjectCloneTranslator<IReadOnlyConfiguration>
    {
        /// <inheritdoc />
        protected override bool TryTranslateObject(
            IReadOnlyConfiguration destinationProduct,
            IReadOnlyRepositoryObject sourceObject,
            [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
        {
            Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));
            Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));

            // The lookup uses the source's whole DataObjectId rather than only its inner Id. The
            // id is not moved to another product here, unlike the product translator.
            return destinationProduct.GetObjectReflection()
                .TryGetObject(sourceObject.Id.DataObjectId, out translatedObject);
        }
    }
}
