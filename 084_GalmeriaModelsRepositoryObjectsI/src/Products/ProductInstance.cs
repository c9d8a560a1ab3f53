/*
 * Represents one product instance as a repository object whose families are its product's families
 * followed by transient families attached to the instance itself in Data.TransientFamilies. Every
 * family lookup checks the product first and then the transient collection, so a product family
 * shadows a transient one with the same facade id. Property writes build a field id from the
 * product family id with this instance's context on top, so values are stored for this instance
 * rather than on the product family. Nested instances, containment checks and id context appending
 * are passed on to the product. The same object serves both the writable and read-only interfaces,
 * and each AsReadOnly or AsFamilyComposition returns this.
 */
#nullable enable
using Galmeria.ModelsRepository.DataProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.DataProviderAccess;

using Galmeria.ModelsRepository.Connection;
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.Utils;
using Galmeria.ModelsRepository.Objects.Implementation.Families;
using Guard;
using Galmeria.ModelsRepository.Cloning;
using Galmeria.Cloning.Data;

namespace Galmeria.ModelsRepository.Objects.Implementation.Products
{
    /// <summary>
    /// One object implements both the writable and read-only composition interfaces; the read-only
    /// explicit members mostly reuse the writable lookups and wrap or convert their results.
    /// </summary>
    [DataType("ProductInstance")]
    public sealed class ProductInstance : RepositoryObject<ProductInstanceData>, IProductInstance, IReadOnlyProductInstance, IFamilyComposition, IReadOnlyFamilyComposition
    {
        public ProductInstance(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<ProductInstance, ProductInstanceData, IProductInstance, IReadOnlyProductInstance> dataDescriptor)
            : base(id, connectionDataAccess, dataDescriptor)
        {
            // These null checks run only after the base constructor has already received the
            // arguments.
            ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));
        }

        #region IProductInstance

        IProduct IProductInstance.Product
        {
            get
            {
                // Unlike GetProduct, this passes InstanceContextId.EmptyContextId explicitly, so
                // the two getters go through different overloads.
                var product = GetReferenceObject<IProduct, IReadOnlyProduct>(Data.Product, InstanceContextId.EmptyContextId);
                // The product reference is required, so a missing product throws instead of
                // returning null.
                ThrowIf.Variable.IsNull(product);
                return product;
            }
            set
            {
                ThrowIf.Argument.IsNull(value);
                // Only the reference stored in Data.Product is replaced; transient families
                // already attached stay as they are.
                SetReferenceObject<IProduct, IReadOnlyProduct>(Data.Product, value);
            }
        }

        IReadOnlyProduct IReadOnlyProductInstance.Product
        {
            get
            {
                var product = GetReadOnlyReferenceObject<IProduct, IReadOnlyProduct>(Data.Product, InstanceContextId.EmptyContextId);
                ThrowIf.Variable.IsNull(product);
                return product;
            }
        }

        /// <summary>
        /// The instance adds no nested instances of its own; the set comes entirely from the
        /// product.
        /// </summary>
        IEnumerable<IProductInstance> IProductInstanceComposition.NestedInstances => GetProduct().NestedInstances;

        IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.NestedInstances => GetReadOnlyProduct().NestedInstances;

        IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.Families => FamiliesForRead;

        IEnumerable<ReadOnlyProductInstanceFamily> IReadOnlyProductInstance.Families => FamiliesForRead.Select(f => new ReadOnlyProductInstanceFamily(f));

        /// <summary>
        /// Product families come first, then transient ones; Concat is lazy, so the data is read
        /// again on each enumeration.
        /// </summary>
        private IEnumerable<IReadOnlyFamily> FamiliesForRead => GetReadOnlyProduct().AsFamilyComposition().Families.Concat(GetCollectionReadOnlyReferences<IFamily, IReadOnlyFamily>(Data.TransientFamilies));


        IEnumerable<IFamily> IFamilyComposition.Families => FamiliesForWrite;

        /// <summary>
        /// Each enumeration creates new ProductInstanceFamily wrappers around the underlying
        /// families.
        /// </summary>
        public IEnumerable<ProductInstanceFamily> Families => FamiliesForWrite.Select(f => new ProductInstanceFamily(f));

        private IEnumerable<IFamily> FamiliesForWrite => GetProduct().AsFamilyComposition().Families.Concat(GetCollectionReferences<IFamily, IReadOnlyFamily>(Data.TransientFamilies));

        ReadOnlyProductInstancePredefinedFamily<T> IReadOnlyProductInstance.GetPredefinedFamilyOrThrow<T>()
        {
            // Reuses the writable TryGetPredefinedFamily and then converts its wrapper to the
            // read-only wrapper type.
            if(!TryGetPredefinedFamily<T>(out var family))
            {
                throw new InvalidOperationException($"ProductInstance family {typeof(T)} missed");
            }
            return (ReadOnlyProductInstancePredefinedFamily<T>)family;
        }

        public ProductInstanceFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId)
        {
            ThrowIf.Argument.IsNull(facadeId);
            // A product family with the facade id wins; the transient collection is searched only
            // when the product has none.
            if (GetProduct().FirstOrDefaultFamily(facadeId) is {} productFamily)
            {
                return new ProductInstanceFamily(productFamily.AsRepositoryObject());
            }
            // Scans the raw ids in the transient field; the callback resolves each id's facade id
            // through read access and compares it to the requested one.
            if (FirstOrDefaultReference<IFamily>(Data.TransientFamilies.FieldId, (readAccess, familyId) =>
            {
                ThrowIf.Argument.IsNull(readAccess);
                ThrowIf.Argument.IsNull(facadeId);
                return readAccess.GetFacadeId(new FamilyId(familyId)) == facadeId;
            }) is {} family)
            {
                return new ProductInstanceFamily(family);
            }
            return null;
        }

        private InstanceFieldId FastGetInstanceFieldId(FamilyFacadeId facadeId, IPropertyDescription propertyDescription)
        {
            // Only the product's families are searched, not transient ones, so setting a property
            // on a transient-only facade throws here.
            var familyId = ((IProductInstance)this).Product.FirstOrDefaultFamilyId(facadeId)
                           ?? throw new InvalidOperationException($"The product has no family {facadeId}");
            // The family id gets this instance's context appended on top, which scopes the
            // resulting field to this instance; the property id selects the field inside that
            // family.
            return new InstanceFieldId(familyId.AppendToTop(Id.ToContextId()), propertyDescription.PropertyId);
        }

        public void SetPropertyUntyped(FamilyFacadeId facadeId, IPropertyDescription propertyDescription, object value, bool? unlocked)
        {
            ThrowIf.Argument.IsNull(value);
            ThrowIf.Argument.IsNull(facadeId);
            ThrowIf.Argument.IsNull(propertyDescription);
            var field = FastGetInstanceFieldId(facadeId, propertyDescription);
            var access = ConnectionDataAccess.WriteAccess();
            // A null unlocked leaves the field's open state untouched; when it is given, it is
            // written before the value.
            if (unlocked is { } unwrappedUnlocked)
            {
                access.SetInstanceValueOpened(field, unwrappedUnlocked);
            }
            // The value is stored with the value type taken from the property description.
            access.SetInstanceValue(field, value, propertyDescription.ValueType);
        }

        public void SetPropertyUnlock(FamilyFacadeId facadeId, IPropertyDescription propertyDescription, bool unlocked)
        {
            ThrowIf.Argument.IsNull(facadeId);
            ThrowIf.Argument.IsNull(propertyDescription);
            var field = FastGetInstanceFieldId(facadeId, propertyDescription);
            // Changes only the open flag of the instance field; the stored value is not touched.
            ConnectionDataAccess.WriteAccess().SetInstanceValueOpened(field, unlocked);
        }

        public IFamilyComposition AsFamilyComposition() => this;

        public IEnumerable<ReadOnlyProductInstanceFamily> GetFamilies(FamilyFacadeId facadeId)
        {
            ThrowIf.Argument.IsNull(facadeId);
            // Can return several families for one facade id, from the product and from the
            // transient collection, in that order.
            return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId).Select(f => new ReadOnlyProductInstanceFamily(f));
        }

        public ReadOnlyProductInstanceFamily? FirstOrDefaultFamily(Type type)
        {
            ThrowIf.Argument.IsNull(type);
            // A type unknown to the schema gives a null facade id, which yields null here instead
            // of an exception.
            var facadeId = ConnectionDataAccess.FamilyFacadeSchema.GetFamilyDescriptionId(type);
            return facadeId is not null ? FirstOrDefaultFamily(facadeId) : (ReadOnlyProductInstanceFamily?)default;
        }

        IReadOnlyFamilyComposition IReadOnlyProductInstanceComposition.AsFamilyComposition() => this;

        private bool ContainsFamilyFacade(FamilyFacadeId facadeId)
        {
            // True when either the product or the transient collection holds a family with this
            // facade id.
            return GetProduct().ContainsFamilies(facadeId) ||
                   ContainsReference<IFamily>(Data.TransientFamilies.FieldId, (readAccess, familyId) =>
                   {
                       ThrowIf.Argument.IsNull(readAccess);
                       return readAccess.GetFacadeId(new FamilyId(familyId)) == facadeId;
                   });            
        }

        private ITransientReferenceCollection<IFamily> TransientFamilies => GetCollection<IFamily, IReadOnlyFamily>(Data.TransientFamilies);

        private bool TryGetFamily<TFacade>([MaybeNullWhen(false)] out IPredefinedFamily predefinedFamily)
            where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            // The lookup goes through FirstOrDefaultFamily, so it finds the family in the product
            // or in the transient collection, product first.
            var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(TFacade));
            var family = FirstOrDefaultFamily(familyDescription.FacadeId);
            predefinedFamily = (IPredefinedFamily?)family?.AsRepositoryObject();
            return predefinedFamily != null;
        }

        public ProductInstancePredefinedTransientFamily<TFacade> GetOrAttachTransientFamily<TFacade>()
            where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            // An existing family, whether in the product or already attached, is returned as is,
            // so a second call does not attach a duplicate.
            if (TryGetFamily<TFacade>(out var familyInProduct))
            {
                return new ProductInstancePredefinedTransientFamily<TFacade>(familyInProduct);
            }
            // When no such family exists, the shared predefined transient family object is fetched
            // by its schema id and added to this instance's transient collection.
            var familyId = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedTransientFamilyId<TFacade>();
            var family = ConnectionDataAccess.GetObject<IPredefinedFamily>(new InstanceId(familyId));
            return new ProductInstancePredefinedTransientFamily<TFacade>(TransientFamilies.Add(family));
        }

        public ProductInstancePredefinedNotAttachedTransientFamily<TFacade> GetTransientFamilyEvenIfNotAttached<TFacade>()
            where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            // Same lookup as GetOrAttachTransientFamily, but the fallback below leaves
            // TransientFamilies unchanged.
            if (TryGetFamily<TFacade>(out var familyInProduct))
            {
                return new ProductInstancePredefinedNotAttachedTransientFamily<TFacade>(familyInProduct);
            }
            var familyId = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedTransientFamilyId<TFacade>();
            // The family object is obtained in this instance's own context rather than being added
            // to the transient collection.
            return new ProductInstancePredefinedNotAttachedTransientFamily<TFacade>(GetObjectInOwnContext<IPredefinedFamily>(familyId));
        }

        public bool TryAttachTransientFamily(IFamily instance)
        {
            ThrowIf.Argument.IsNull(instance);
            // A single-family description is refused when a family with the same facade exists in
            // the product or the transient collection; the caller gets false instead of an
            // exception.
            if (!CanAddFamilyWithDescription(instance.FamilyDescription))
            {
                return false;
            }
            TransientFamilies.Add(instance);
            return true;
        }

        public bool RemoveTransientFamily(IFamily family)
        {
            ThrowIf.Argument.IsNull(family);
            // Only the transient collection is affected; product families cannot be removed
            // through this instance.
            return TransientFamilies.Remove(family);
        }

        private bool RemoveTransientFamily(RepositoryObjectId transientFamilyId)
        {
            return TransientFamilies.Remove(transientFamilyId);
        }

        public bool RemoveTransientFamily(Type familyType)
        {
            ThrowIf.Argument.IsNull(familyType);
            // The schema maps the family type to the id of its predefined transient family, and
            // that id is removed from the transient collection.
            var id = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedTransientFamilyId(familyType);
            return RemoveTransientFamily(id);
        }

        public bool RemoveTransientFamily<TFamily>() where TFamily: class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            return RemoveTransientFamily(typeof(TFamily));
        }

        public void ClearTransientFamilies()
        {
            // Clears only the attached transient families; the product's families remain visible.
            TransientFamilies.Clear();
        }

        public bool ContainsProductInstance(IReadOnlyProductInstance productInstance)
        {
            ThrowIf.Argument.IsNull(productInstance);
            // Containment is decided entirely by the product's nested instances.
            return GetReadOnlyProduct().ContainsProductInstance(productInstance);
        }

        List<IProductInstance> IProductInstanceComposition.SelectProductInstances(IProductInstancesFilter filter)
        {
            ThrowIf.Argument.IsNull(filter);
            // Selection runs over the product's nested instances with the filter's predicate and
            // depth setting.
            return ProductInstancesSelector.Select(GetProduct().NestedInstances,
                filter.Predicate,
                filter.DepthSearch);
        }

        IEnumerable<IReadOnlyProductInstance> IReadOnlyProductInstanceComposition.SelectProductInstances(IProductInstancesFilter filter)
        {
            ThrowIf.Argument.IsNull(filter);
            // The read-only variant also selects through the writable product and converts each
            // result with AsReadOnly.
            return ProductInstancesSelector.Select(GetProduct().NestedInstances,
                filter.Predicate,
                filter.DepthSearch).Select(x => x.AsReadOnly());
        }

        #endregion IProductInstance



        #region Families         

        public bool ContainsPredefinedFamilies<T>()
            where T : class, IPredefinedFamilyFacade
        {
            // T may map to several facade ids; the result is true as soon as any one of them is
            // present in the product or the transient collection.
            return ConnectionDataAccess.FamilyFacadeSchema.GetFacadeIdsByBaseType(typeof(T)).Any(ContainsFamilyFacade);
        }

        public bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade
        {
            var facadeId = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescriptionId(typeof(T));
            return ContainsFamilyFacade(facadeId);
        }

        public bool ContainsFamilies(IFamilyDescription familyDescription)
        {
            ThrowIf.Argument.IsNull(familyDescription);
            return ContainsFamilyFacade(familyDescription.FacadeId);
        }

        public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
        {
            ThrowIf.Argument.IsNull(repositoryObjectId);
            // Checks by repository object id, first in the product's families and then in the
            // transient collection.
            return GetProduct().ContainsFamily(repositoryObjectId) ||
                   TransientFamilies.ContainsFamily(repositoryObjectId);
        }

        public bool ContainsFamilies(FamilyFacadeId facadeId)
        {
            ThrowIf.Argument.IsNull(facadeId);
            return ContainsFamilyFacade(facadeId);
        }

        public bool TryGetPredefinedFacade<T>([MaybeNullWhen(false)] out T facade)
            where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(typeof(T));
            var family = FirstOrDefaultFamily(familyDescription.FacadeId);
            // As<T> may return null, in which case the method reports false even though a family
            // with the facade id exists.
            facade = family?.As<T>();
            return facade != null;
        }

        public IEnumerable<T> GetPredefinedFacades<T>() where T : class, IPredefinedFamilyFacade
        {
            return FamiliesForRead.GetReadOnlyPredefinedFamilies<T, T>(x => ConnectionDataAccess.GetFamilyFacade<T>(x));
        }

        public TFacade GetPredefinedFacadeOrThrow<TFacade>()
            where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            // Goes through the public GetPredefinedFamilyOrThrow, so a missing family throws
            // InvalidOperationException before Facade is called.
            return this.GetPredefinedFamilyOrThrow<TFacade>().Facade();
        }

        public bool TryGetCustomFacade<T>([MaybeNullWhen(false)] out T facade) where T : class, ICustomFamilyFacade
        {
            var familyDescription = ConnectionDataAccess.FamilyFacadeSchema.GetCustomFamilyDescription(typeof(T));
            var family = FirstOrDefaultFamily(familyDescription.FacadeId);
            facade = family?.As<T>();
            // For a class constraint, comparing with default is the same as a null check.
            return facade != default;
        }

        public bool IsPrototypeFor(ProductInstanceId productInstanceId)
        {
            // All four conditions must hold: the instance has a prototype facade, its
            // InstancesCount is set, the given id's bottom instance id is this instance, and the
            // generated id is below the count. For example, with InstancesCount 3, generated id 2
            // passes and 3 fails.
            return TryGetPredefinedFacade<IPrototype>(out var prototype) &&
                   prototype.InstancesCount is { } instancesCount &&
                   Id.Equals(productInstanceId.GetBottomInstanceId()) &&
                   productInstanceId.GeneratedId < instancesCount;
        }

        IEnumerable<IReadOnlyFamily> IReadOnlyFamilyComposition.GetFamilies(FamilyFacadeId facadeId)
        {
            ThrowIf.Argument.IsNull(facadeId);
            // Unlike the public GetFamilies, this returns the raw read-only families without
            // wrapping them.
            return FamiliesForRead.Where(x => x.FamilyDescription.FacadeId == facadeId);
        }

        public IEnumerable<ProductInstanceFamily> GetFamilies(IFamilyDescription familyDescription)
        {
            ThrowIf.Argument.IsNull(familyDescription);

            // Filters the writable families by the description's facade id and wraps each match.
            return FamiliesForWrite.Where(x => x.FamilyDescription.FacadeId == familyDescription.FacadeId).Select(f => new ProductInstanceFamily(f));            
        }
        #endregion Families

        #region Predefined families

        public bool TryGetPredefinedFamily<T>(out ProductInstancePredefinedFamily<T> family)
            where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            if (TryGetFamily<T>(out var familyInProduct))
            {
                family = new ProductInstancePredefinedFamily<T>(familyInProduct);
                return true;
            }
            // On failure, family is left as default and must not be used.
            family = default;
            return false;
        }

        public ProductInstancePredefinedFamily<T> GetPredefinedFamilyOrThrow<T>() 
            where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            if (!TryGetPredefinedFamily<T>(out var family))
            {
                throw new InvalidOperationException($"ProductInstance family {typeof(T)} missed");
            }
            return family;
        }

        public IEnumerable<ProductInstancePredefinedFamily<T>> GetPredefinedFamilies<T>()
            where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
        {
            // Meant for facades that allow several families, so all matches from the product and
            // transient families are returned.
            return FamiliesForWrite.GetPredefinedFamilies<T, ProductInstancePredefinedFamily<T>>(x => new ProductInstancePredefinedFamily<T>(x));
        }

        IEnumerable<ReadOnlyProductInstancePredefinedFamily<T>> IReadOnlyProductInstance.GetPredefinedFamilies<T>()
        {
            return FamiliesForRead.GetReadOnlyPredefinedFamilies<T, ReadOnlyProductInstancePredefinedFamily<T>>(x => new ReadOnlyProductInstancePredefinedFamily<T>(x));
        }
        #endregion Predefined families


        IReadOnlyFamily? IReadOnlyFamilyComposition.FirstOrDefaultFamily(FamilyFacadeId facadeId)
        {
            ThrowIf.Argument.IsNull(facadeId);
            // Reuses the writable lookup and converts the found family to its read-only repository
            // object; null passes through.
            return FirstOrDefaultFamily(facadeId)?.AsRepositoryObject().AsReadOnly();
        }

        ReadOnlyProductInstanceFamily? IReadOnlyProductInstance.FirstOrDefaultFamily(FamilyFacadeId facadeId)
        {
            ThrowIf.Argument.IsNull(facadeId);
            return FirstOrDefaultFamily(facadeId);
        }

        IReadOnlyFamilyComposition IFamilyComposition.AsReadOnly() => this;

        IReadOnlyProductInstanceComposition IProductInstanceComposition.AsReadOnly() => this;

        /// <summary>
        /// Returns this object itself, not a copy, so the read-only view reflects later writes.
        /// </summary>
        public IReadOnlyProductInstance AsReadOnly() => this;


        #region IProductInstance
        /// <summary>
        /// A new ProductInstanceId is built around the base id on every access.
        /// </summary>
        public ProductInstanceId Id => new ProductInstanceId(base.Id);

        private IProduct GetProduct()
        {
            // Calls the overload without a context id, unlike the explicit Product getter.
            var product = GetReferenceObject<IProduct, IReadOnlyProduct>(Data.Product);
            ThrowIf.Variable.IsNull(product);
            return product;
        }

        private IReadOnlyProduct GetReadOnlyProduct()
        {
            var product = GetReadOnlyReferenceObject<IProduct, IReadOnlyProduct>(Data.Product);
            ThrowIf.Variable.IsNull(product);
            return product;
        }

        public IEnumerable<ProductInstanceId> AppendContextToAllIds(IReadOnlyList<ProductInstanceId> nestedInstances)
        {
            ThrowIf.Argument.IsNull(nestedInstances);
            // The product appends context to the given nested instance ids; this instance adds
            // nothing.
            return GetReadOnlyProduct().AppendContextToAllIds(nestedInstances);
        }

        #endregion IProductInstance

        #region IFamilyComposition

        private bool CanAddFamilyWithDescription(IFamilyDescription familyDescription)
        {
            // Families that allow several instances can always be added; a single family can be
            // added only while no family with its facade id is present.
            return familyDescription.IsSingleFamily == false || !ContainsFamilyFacade(familyDescription.FacadeId);
        }

        #endregion IFamilyComposition
    }
}
