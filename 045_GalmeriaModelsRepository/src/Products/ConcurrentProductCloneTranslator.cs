/*
 * Finds, inside a destination product, the object that corresponds to a source object, even when
 * the source belongs to a product with a different id.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using ModelsRepositoryClone = Galmeria.ModelsRepository.CloneComparer;

namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// A concurrent product translator.
    /// It translates the objects even from a product with another identifier.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public sealed class ConcurrentProductCloneTranslator : ModelsRepositoryClone.ConcurrentObjectCloneTranslator<IReadOnlyProduct>
    {
        /// <inheritdoc />
        protected override bool TryTranslateObject(
            IReadOnlyProduct destinationProduct,
            IReadOnlyRepositoryObject sourceObject,
            [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
        {
            Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));
            Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));

            // The lookup id keeps the source's inner object id but takes the destination's product
            // id. For example, a source object with inner id X from product A, translated into
            // product B, is looked up as (B, X). A false result means product B has no object with
            // that inner id.
            var destinationProductId = destinationProduct.ProductId;
            var sourceObjectId = sourceObject.Id.DataObjectId.Id;
            var destinationObjectId = new RepositoryObjectId(destinationProductId, sourceObjectId);
            return destinationProduct.GetObjectReflection()
                .TryGetObject(destinationObjectId, out translatedObject);
        }
    }
}
