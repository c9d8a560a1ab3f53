/*
 * Declares a writable product instance: a repository object that holds nested instances and
 * families and points, through a settable Product, at the product it instantiates. It adds
 * transient families. These can be fetched or attached on demand, attached from an existing
 * family, removed by instance, by Type or by facade type, or all cleared at once. Several members
 * are redeclared with new to return instance-level family types in place of inherited ones.
 */
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Products
{
    public interface IProductInstance : IProductInstanceComposition, IReadWriteRepositoryObject
    {
        new IEnumerable<ProductInstanceFamily> Families { get; }

        ProductInstanceId Id { get; }

        IProduct Product { get; set; }

        ProductInstancePredefinedTransientFamily<TFacade> GetOrAttachTransientFamily<TFacade>()
                                    where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        /// <summary>
        /// Its result type names a not-attached transient family, in contrast to
        /// GetOrAttachTransientFamily, whose result type names an attached one.
        /// </summary>
        ProductInstancePredefinedNotAttachedTransientFamily<TFacade> GetTransientFamilyEvenIfNotAttached<TFacade>()
                                    where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        bool TryAttachTransientFamily(IFamily instance);

        bool RemoveTransientFamily(IFamily instance);

        bool RemoveTransientFamily(Type familyType);

        bool RemoveTransientFamily<TFacade>() where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        void ClearTransientFamilies();

        IReadOnlyProductInstance AsReadOnly();

        new IEnumerable<ProductInstanceFamily> GetFamilies(IFamilyDescription familyDescription);

        new IEnumerable<ProductInstancePredefinedFamily<T>> GetPredefinedFamilies<T>()
                                where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade;

        bool TryGetPredefinedFamily<T>(out ProductInstancePredefinedFamily<T> family)
                                                    where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        ProductInstancePredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
                                                    where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        new ProductInstanceFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

        void SetPropertyUnlock(FamilyFacadeId facadeId, 
                               IPropertyDescription propertyDescription, 
                               bool unlocked);
        
        /// <summary>
        /// Untyped form of setting a property. value may be null, and unlocked is a nullable bool,
        /// so null is a case distinct from true or false; SetPropertyUnlock takes a plain bool.
        /// </summary>
        void SetPropertyUntyped(FamilyFacadeId facadeId, 
                                 IPropertyDescription propertyDescription, 
                                 object? value, bool? unlocked);

        bool IsPrototypeFor(ProductInstanceId productInstanceId);
    }
}
