/*
 * Declares a writable product: a root repository object that can be deprecated and that holds
 * product instances, families and views. Families is redeclared with new to return ProductFamily
 * in place of the inherited type. The interface adds creation and removal of instances, views and
 * families, and offers Try, OrThrow and FirstOrDefault lookups. The generic constraints keep
 * single-family and multiple-family facades apart. Single-family facades go through TryAdd, TryGet
 * and GetOrThrow methods that yield one family. Multiple-family facades go through
 * AddPredefinedFamily and GetPredefinedFamilies, which add or return families with no failure
 * result.
 */
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Views;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Products
{
    public interface IProduct : IProductInstanceComposition, IReadWriteRepositoryRootObject, IDeprecatable
    {
        new IEnumerable<ProductFamily> Families { get; }

        ProductId Id { get; }

        ModelId ProductId { get; }

        IEnumerable<IProductView> ModelViews { get; }

        IProductInstance NewProductInstance(IProduct product);

        TView NewView<TView>() where TView : class, IProductView;

        void AddView(IProductView view);

        void RemoveView(IProductView view);

        void ClearViews();

        bool RemoveProductInstance(IProductInstance productInstance);

        /// <summary>
        /// Overload of the removal above that takes the instance's RepositoryObjectId instead of
        /// the object; both overloads report success as a bool.
        /// </summary>
        bool RemoveProductInstance(RepositoryObjectId productInstanceId);

        bool TryAddFamily(IFamilyDescription familyDescription, out ProductFamily family);

        bool TryAddPredefinedFamily<TFacade>(out ProductPredefinedFamily<TFacade> family)
                                                where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        /// <summary>
        /// Unlike TryAddPredefinedFamily, this has no failure result, and it is constrained to
        /// IMultipleFamilyFacade rather than ISingleFamilyFacade.
        /// </summary>
        ProductPredefinedFamily<TFacade> AddPredefinedFamily<TFacade>() 
                                                    where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade;
        bool TryRemoveFamily(ProductFamily family);

        bool TryRemoveFamily(RepositoryObjectId familyId);

        bool AnyViewContainsFamily(RepositoryObjectId repositoryObjectId);

        IReadOnlyProduct AsReadOnly();

        bool TryGetPredefinedFamily<T>(out ProductPredefinedFamily<T> family)
                                                    where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        /// <summary>
        /// Returns null when no family matches; FirstOrDefaultFamilyId below does the same for the
        /// FamilyId.
        /// </summary>
        ProductFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

        FamilyId? FirstOrDefaultFamilyId(FamilyFacadeId facadeId);

        IEnumerable<ProductFamily> GetFamilies(IFamilyDescription familyDescription);

        IEnumerable<ProductPredefinedFamily<T>> GetPredefinedFamilies<T>()
                                                    where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade;

        ProductPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
                                                    where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;
        
        bool TryAddClonedFamily(IFamily instance);

        void AddClonedProductInstance(IProductInstance instance);
    }
}
