/*
 * Represents a product instance loaded through the repository connection, exposing its families'
 * properties and, lazily, its parent object. Instances come only from TryCreate, which fails when
 * the instance cannot be loaded. When the instance id's context is empty, the parent is the root
 * product of the instance's model. Otherwise it is the instance at GetBottomInstanceId, built by
 * recursive TryCreate. The parent is resolved on the first TryGetParentObject call and then
 * cached, including a null result.
 */
namespace Galmeria.ModelsRepository.Utils.ObjectWithEveryFamily
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily;
    using Galmeria.ModelsRepository.Connection;
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.Products;

    internal sealed class RemoteProductInstanceWithEveryFamily : IInstanceWithEveryFamily
    {
        /// <summary>
        /// The default Lazy mode runs the factory once even under concurrent access. A failed
        /// lookup is cached as null and not retried.
        /// </summary>
        private readonly Lazy<IObjectWithEveryFamily?> _parent;

        /// <summary>
        /// Private: TryCreate calls it only after the instance lookup succeeded, so productInstance
        /// is present here.
        /// </summary>
        private RemoteProductInstanceWithEveryFamily(IRepositoryConnectionDataAccess connectionDataAccess, IReadOnlyProductInstance productInstance, Lazy<IObjectWithEveryFamily?> parent)
        {
            _parent = parent;
            this.FamiliesPropertyValuesProvider = new FamilyPropertyInstanceFieldIdProvider(productInstance.AsFamilyComposition(), connectionDataAccess);
        }

        public IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider { get; }

        public static bool TryCreate(IRepositoryConnectionDataAccess connectionDataAccess, ProductInstanceId productInstanceId, [MaybeNullWhen(false)] out RemoteProductInstanceWithEveryFamily instance)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            if (!connectionDataAccess.TryGetObject<IReadOnlyProductInstance>(productInstanceId.AsUntyped(), out var productInstance))
            {
                instance = null;
                return false;
            }

            Lazy<IObjectWithEveryFamily?> parent;
            // With an empty context, the parent chain ends at a product, whose own
            // TryGetParentObject always returns false.
            if (productInstanceId.ContextId.IsEmpty())
            {
                parent = new Lazy<IObjectWithEveryFamily?>(() =>
                {
                    // Looks up the root product by the model id taken from the loaded instance. If
                    // it is missing, the parent becomes null.
                    if (!connectionDataAccess.TryGetRootObject<IProduct>(productInstance.Id.DataObjectId.ModelId, out var product))
                    {
                        return null;
                    }

                    return new RemoteProductWithEveryFamily(product.AsReadOnly(), connectionDataAccess);
                });
            }
            else
            {
                parent = new Lazy<IObjectWithEveryFamily?>(() =>
                {
                    // Recursion builds the parent with its own lazy parent, so the chain is only
                    // walked as far as callers keep asking for parents.
                    if (!TryCreate(connectionDataAccess, productInstanceId.GetBottomInstanceId(), out var productInstanceWithEveryFamily))
                    {
                        return null;
                    }

                    return productInstanceWithEveryFamily;
                });
            }

            instance = new RemoteProductInstanceWithEveryFamily(connectionDataAccess, productInstance, parent);
            return true;
        }

        public bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject)
        {
            parentObject = this._parent.Value;
            // True exactly when the lazy factory produced an object.
            return !(parentObject is null);
        }
    }
}
