/*
 * Declares the read-only queries over a set of families. It covers listing, lookup by facade id,
 * presence checks by facade type, description, facade id or object id, and retrieval of facades.
 * Compared with IFamilyComposition, it adds GetFamilies, FirstOrDefaultFamily,
 * ContainsCustomFamilies and GetPredefinedFacadeOrThrow.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Products
{
    public interface IReadOnlyFamilyComposition: IReadOnlyRepositoryObject
    {
        IEnumerable<IReadOnlyFamily> Families { get; }

        IEnumerable<IReadOnlyFamily> GetFamilies(FamilyFacadeId facadeId);

        /// <summary>
        /// The nullable return means null comes back when no family has the facade id.
        /// </summary>
        IReadOnlyFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

        bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade;

        bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade;

        bool ContainsFamilies(IFamilyDescription familyDescription);

        bool ContainsFamily(RepositoryObjectId repositoryObjectId);

        bool ContainsFamilies(FamilyFacadeId facadeId);

        bool TryGetPredefinedFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade) 
                                                    where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        IEnumerable<TFacade> GetPredefinedFacades<TFacade>()
                                                    where TFacade : class, IPredefinedFamilyFacade;

        /// <summary>
        /// Throwing counterpart of TryGetPredefinedFacade, with the same single-family constraint.
        /// </summary>
        TFacade GetPredefinedFacadeOrThrow<TFacade>()
                                                      where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        bool TryGetCustomFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
                                                    where TFacade : class, ICustomFamilyFacade;
    }
}
