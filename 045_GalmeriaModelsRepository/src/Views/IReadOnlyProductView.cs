/*
 * Narrows a read-only family composition to a product view. The id and the family lookups are
 * redeclared with view-typed results, and predefined families can be fetched by facade type.
 * AsFamilyComposition returns the view as a plain family composition again.
 */
using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// Read-only view of a product: a family composition whose families are typed as view families.
    /// </summary>
    public interface IReadOnlyProductView : IReadOnlyFamilyComposition
    {
        new ViewId Id { get; }

        new IEnumerable<ReadOnlyViewFamily> Families { get; }

        new IEnumerable<ReadOnlyViewFamily> GetFamilies(FamilyFacadeId facadeId);

        new ReadOnlyViewFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

        /// <summary>
        /// This requires a facade that is both single and predefined, unlike GetPredefinedFamilies,
        /// which accepts any predefined facade.
        /// </summary>
        bool TryGetPredefinedFamily<TFacade>(out ReadOnlyViewPredefinedFamily<TFacade> family)
                                                    where TFacade : class, ISingleFamilyFacade, IPredefinedFamilyFacade;

        IEnumerable<ReadOnlyViewPredefinedFamily<T>> GetPredefinedFamilies<T>()
                                                    where T : class, IPredefinedFamilyFacade;

        IReadOnlyFamilyComposition AsFamilyComposition();
    }
}
