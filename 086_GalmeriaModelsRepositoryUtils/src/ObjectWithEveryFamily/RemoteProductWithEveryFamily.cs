/*
 * Wraps a read-only product as a top-level object with every family. Its family property values
 * come from a FamilyPropertyInstanceFieldIdProvider built once over the product's family
 * composition, and it never has a parent.
 */
namespace Galmeria.ModelsRepository.Utils.ObjectWithEveryFamily
{
    using System.Diagnostics.CodeAnalysis;
    using Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily;
    using Galmeria.ModelsRepository.Connection;
    using Galmeria.ModelsRepository.Products;

    internal sealed class RemoteProductWithEveryFamily : IProductWithEveryFamily
    {
        public RemoteProductWithEveryFamily(IReadOnlyProduct product, IRepositoryConnectionDataAccess connectionDataAccess)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            this.FamiliesPropertyValuesProvider = new FamilyPropertyInstanceFieldIdProvider(product.AsFamilyComposition(), connectionDataAccess);
        }

        public IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider { get; }

        /// <summary>
        /// Always returns false with null. This ends the parent chain that
        /// RemoteProductInstanceWithEveryFamily builds for instances with an empty context.
        /// </summary>
        public bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject)
        {
            parentObject = null;
            return false;
        }
    }
}
