/*
 * Provides write-side operations on a repository connection as a readonly struct that pairs a
 * connection data access object with a read access. Factory methods create new root objects, such
 * as products and custom family descriptions, through the connection. The Try methods pass lookups
 * on to the connection, and some of them filter by an ObjectAccessStrategy. Each Get method calls
 * the matching lookup and throws InvalidOperationException when it fails. Rollback and Cleanup act
 * on the connection's write access, and interruption state is read from the read access.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.VCS;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.Collections.WriteProtected;
using Guard;

namespace Galmeria.ModelsRepository.Connection
{
    public readonly struct RepositoryWriteAccess : IRepositoryAccess, 
                                 IRepositoryRollbackAccess,
                                 IRepositoryCleanupAccess, 
                                 IRepositoryAccessInterruptionState
    {
        /// <summary>
        /// Backs every operation except InterruptionRequired; Rollback, Cleanup and the new family
        /// facade id go through its WriteAccess() result.
        /// </summary>
        private readonly IRepositoryConnectionDataAccess _connectionDataAccess;

        public RepositoryWriteAccess(IRepositoryConnectionDataAccess connectionDataAccess,
                                     IRepositoryReadAccess readAccess)
        {
            // Both dependencies are required; a null for either one throws before any field is
            // set.
            ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            _connectionDataAccess = connectionDataAccess;
            ReadAccess = readAccess;
        }


        public IRepositoryReadAccess ReadAccess { get; }

        /// <summary>
        /// Wraps any exception from the underlying rollback in a RollbackException and keeps the
        /// original as the inner exception, so callers can catch rollback failures by type.
        /// </summary>
        public void Rollback()
        {
            try
            {
                _connectionDataAccess.WriteAccess().Rollback();
            }
            catch (Exception e)
            {
                throw new RollbackException(e);
            }
        }

        /// <summary>
        /// Unlike Rollback, exceptions from cleanup propagate unwrapped.
        /// </summary>
        public void Cleanup() => _connectionDataAccess.WriteAccess().Cleanup();

        /// <summary>
        /// Returns false with a null id when no object has this instance id; otherwise it reads the
        /// data type id from the object's reflection descriptor, whatever kind of object it is.
        /// </summary>
        public bool TryGetDataTypeId(InstanceId instanceId, [MaybeNullWhen(false)] out DataTypeId dataTypeId)
        {
            if (!_connectionDataAccess.TryGetObject(instanceId, out IReadWriteRepositoryObject? readWriteRepositoryObject))
            {
                dataTypeId = null;
                return false;
            }

            dataTypeId = readWriteRepositoryObject
                .GetObjectReflection()
                .DataDescriptor
                .DataTypeId;

            return true;
        }

        public ICustomFamilyDescription NewCustomFamilyDescription(
            string familyName,
            CustomOptionType type = CustomOptionType.FromUser)
        {
            // Only null is rejected; an empty name passes.
            ThrowIf.Argument.IsNull(familyName, nameof(familyName));

            // The new description gets its name, its option type (FromUser unless given) and a
            // facade id built from a fresh GUID issued by the connection's write access.
            var customFamilyDescription = _connectionDataAccess.NewRootObject<ICustomFamilyDescription>();
            customFamilyDescription.Name = familyName;
            customFamilyDescription.OptionType = type;
            customFamilyDescription.FacadeId = new FamilyFacadeId(_connectionDataAccess.WriteAccess().NewGuid());

            return customFamilyDescription;
        }

        public IProduct NewProduct() => _connectionDataAccess.NewRootObject<IProduct>();

        /// <summary>
        /// The sample root object is passed to the connection's NewRootObject overload; only a null
        /// sample is rejected here.
        /// </summary>
        public IProduct NewProduct(IReadOnlyRepositoryRootObject sampleRootObject)
        {
            ThrowIf.Argument.IsNull(sampleRootObject, nameof(sampleRootObject));

            return _connectionDataAccess.NewRootObject<IProduct>(sampleRootObject);
        }

        /// <summary>
        /// ToList materialises the filtered sequence, so the caller gets a list fixed at call time;
        /// the default strategy is Available.
        /// </summary>
        public IReadOnlyList<IProduct> GetProducts(
            ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.GetRootObjects<IProduct>()
                                    .WithObjectAccess(objectAccessStrategy)
                                    .ToList();

        /// <summary>
        /// The lookup by model id runs first and &amp;&amp; short-circuits, so the accessibility
        /// check runs only on a found product. When the product exists but is not accessible under
        /// the strategy, the method returns false while the out value still holds the product, so
        /// callers should rely on the return value alone.
        /// </summary>
        public bool TryGetProduct(
            ModelId modelId,
            [MaybeNullWhen(false)] out IProduct product,
            ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.TryGetRootObject(modelId, out product)
               && ((IDeprecatable)product).IsObjectAccessible(objectAccessStrategy);

        /// <summary>
        /// Unlike the model id overload, accessibility is checked inside the connection's
        /// TryGetObject, which receives the strategy directly.
        /// </summary>
        public bool TryGetProduct(
            ProductId productId,
            [MaybeNullWhen(false)] out IProduct product,
            ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.TryGetObject(productId.AsUntyped(), out product, objectAccessStrategy);

        /// <summary>
        /// The requested view type T is the out type of the connection lookup, so callers can ask
        /// for a specific view type.
        /// </summary>
        public bool TryGetProductView<T>(ViewId viewId, [MaybeNullWhen(false)] out T view)
            where T : class, IProductView
            => _connectionDataAccess.TryGetObject(viewId.AsUntyped(), out view);

        public bool TryGetProductView(ViewId viewId, [MaybeNullWhen(false)] out IProductView view)
            => _connectionDataAccess.TryGetObject(viewId.AsUntyped(), out view);

        public bool TryGetProductInstance(
            ProductInstanceId productInstanceId,
            [MaybeNullWhen(false)] out IProductInstance productInstance)
            => _connectionDataAccess.TryGetObject(productInstanceId.AsUntyped(), out productInstance);

        public bool TryGetProductInstanceComposition(
            InstanceId instanceId,
            [MaybeNullWhen(false)] out IProductInstanceComposition productInstanceComposition,
            ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.TryGetObject(instanceId, out productInstanceComposition, objectAccessStrategy);

        public bool TryGetFamilyComposition(
            InstanceId instanceId,
            [MaybeNullWhen(false)] out IFamilyComposition familyComposition,
            ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.TryGetObject(instanceId, out familyComposition, objectAccessStrategy);

        /// <summary>
        /// The predefined, custom and general family lookups use the same untyped id and differ
        /// only in the out type they request from the connection.
        /// </summary>
        public bool TryGetPredefinedFamily(FamilyId familyId, [MaybeNullWhen(false)] out IPredefinedFamily family)
            => _connectionDataAccess.TryGetObject(familyId.AsUntyped(), out family);

        public bool TryGetCustomFamily(FamilyId familyId, [MaybeNullWhen(false)] out ICustomFamily family)
            => _connectionDataAccess.TryGetObject(familyId.AsUntyped(), out family);

        /// <summary>
        /// Throwing counterpart of TryGetProductInstance; the message includes the missing id.
        /// </summary>
        public IProductInstance GetProductInstance(ProductInstanceId productInstanceId)
        {
            if (!_connectionDataAccess.TryGetObject(productInstanceId.AsUntyped(), out IProductInstance? productInstance))
            {
                throw new InvalidOperationException($"Product instance {productInstanceId} not found");
            }

            return productInstance;
        }

        /// <summary>
        /// Goes through TryGetProduct, so a product that exists but fails the access strategy
        /// throws the same not-found error as a missing one.
        /// </summary>
        public IProduct GetProduct(ModelId modelId, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        {
            if (!TryGetProduct(modelId, out IProduct? product, objectAccessStrategy))
            {
                throw new InvalidOperationException($"Product {modelId} not found.");
            }

            return product;
        }

        public IProduct GetProduct(ProductId productId, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        {
            if (!TryGetProduct(productId, out IProduct? product, objectAccessStrategy))
            {
                throw new InvalidOperationException($"Product {productId} not found.");
            }

            return product;
        }

        /// <summary>
        /// Unlike the product getters, no access strategy applies here.
        /// </summary>
        public IPredefinedFamily GetPredefinedFamily(FamilyId familyId)
        {
            if (!_connectionDataAccess.TryGetObject(familyId.AsUntyped(), out IPredefinedFamily? family))
            {
                throw new InvalidOperationException($"The family instance {familyId} could not be retrieved.");
            }

            return family;
        }

        public bool TryGetRepositoryPropertyDescription(
            InstanceId descriptionId, 
            [MaybeNullWhen(false)] out IRepositoryPropertyDescription repositoryPropertyDescription)
            => _connectionDataAccess.TryGetObject(descriptionId, out repositoryPropertyDescription);

        public bool TryGetFamily(FamilyId familyId, [MaybeNullWhen(false)] out IFamily family) =>
            _connectionDataAccess.TryGetObject(familyId.AsUntyped(), out family);

        public bool TryGetCustomFamilyDescription(
            InstanceId instanceId,
            [MaybeNullWhen(false)] out ICustomFamilyDescription customFamilyDescription)
            => _connectionDataAccess.TryGetObject(instanceId, out customFamilyDescription);

        /// <summary>
        /// The owner kind and owner lookups are passed to dedicated connection methods.
        /// </summary>
        public bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind)
            => _connectionDataAccess.TryGetFamilyOwnerKind(familyId, out familyOwnerKind);

        public bool TryGetFamilyOwner(FamilyId familyId, out OneOfFamilyOwners familyOwner)
            => _connectionDataAccess.TryGetFamilyOwner(familyId, out familyOwner);

        /// <summary>
        /// Each call builds a new cloning access over the same connection data access and read
        /// access.
        /// </summary>
        public ICloningRepositoryAccess GetCloningRepositoryAccess()
            => new CloningRepositoryAccess(_connectionDataAccess, this.ReadAccess);

        /// <summary>
        /// Interruption state is not tracked separately; it mirrors the read access.
        /// </summary>
        public bool InterruptionRequired => ReadAccess.InterruptionRequired;
    }
}
