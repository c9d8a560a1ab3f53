/*
 * Declares the read-only interface of a product: its two ids, its read-only views and family
 * accessors. Families, GetFamilies, FirstOrDefaultFamily and the predefined-family getters are
 * redeclared with new to return ReadOnlyProductFamily types. AppendContextToAllIds takes a list of
 * nested instance ids and returns a sequence of ids.
 */
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Views;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Products
{
    public interface IReadOnlyProduct : IReadOnlyProductInstanceComposition, IReadOnlyRepositoryRootObject, IDeprecatable 
    {
        ProductId Id { get; }

        ModelId ProductId { get; }

        IEnumerable<IReadOnlyProductView> ModelViewsRead { get; }

        IEnumerable<ProductInstanceId> AppendContextToAllIds(IReadOnlyList<ProductInstanceId> nestedInstances);
    
        new IEnumerable<ReadOnlyProductFamily> Families { get; }

        new IEnumerable<ReadOnlyProductFamily> GetFamilies(FamilyFacadeId facadeId);

        new ReadOnlyProductFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

        /// <summary>
        /// Constrained only to IPredefinedFamilyFacade, unlike the writable product's
        /// GetPredefinedFamilies, which also requires IMultipleFamilyFacade.
        /// </summary>
        new IEnumerable<ReadOnlyProductPredefinedFamily<T>> GetPredefinedFamilies<T>()
                                                                where T : class, IPredefinedFamilyFacade;

        new ReadOnlyProductPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
                                                                where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;
    }
}
