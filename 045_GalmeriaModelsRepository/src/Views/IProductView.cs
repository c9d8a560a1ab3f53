/*
 * Declares the editable view of a product as a family composition, with Id, Families and
 * AsReadOnly redeclared using view types. Families come in by description, by cloning an existing
 * family, or as predefined facades: single-family facades use a Try form and multiple-family
 * facades a plain Add. They leave by instance or by id.
 */
using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A view of a product: a family composition whose families are typed as view families.
    /// </summary>
    public interface IProductView : IFamilyComposition
    {
        new ViewId Id { get; }

        /// <summary>
        /// Redeclared with new, so callers get ViewFamily items without casting.
        /// </summary>
        new IEnumerable<ViewFamily> Families { get; }

        /// <summary>
        /// Returns false for a single-family description whose family is already present.
        /// </summary>
        bool TryAddFamily(IFamilyDescription familyDescription, out ViewFamily family);

        bool TryAddClonedFamily(IFamily instance);

        bool TryAddPredefinedFamily<TFacade>(out ViewPredefinedFamily<TFacade> family)
                                                    where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        ViewPredefinedFamily<TFacade> AddPredefinedFamily<TFacade>()
                                                    where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade;

        bool RemoveFamily(ViewFamily family);

        bool RemoveFamily(FamilyId familyId);

        bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade;

        bool TryGetPredefinedFamily<T>(out ViewPredefinedFamily<T> family)
                                                    where T : class, ISingleFamilyFacade, IPredefinedFamilyFacade;

        /// <summary>
        /// Through the returned base type, members redeclared here with new resolve to the base
        /// interface versions.
        /// </summary>
        IFamilyComposition AsFamilyComposition();

        new IReadOnlyProductView AsReadOnly();
    }
}
