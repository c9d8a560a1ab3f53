/*
 * Declares a writable collection of families. It can list the families, test for them by facade
 * type, family description, facade id or repository object id, and fetch predefined or custom
 * facades. The Try methods return false when nothing matches, and the out facade may then be null.
 * AsReadOnly gives the IReadOnlyFamilyComposition counterpart.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Products
{
    public interface IFamilyComposition : IReadWriteRepositoryObject
    {
        IEnumerable<IFamily> Families { get; }

        bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade;

        bool ContainsFamilies(IFamilyDescription familyDescription);

        bool ContainsFamilies(FamilyFacadeId facadeId);

        bool ContainsFamily(RepositoryObjectId repositoryObjectId);

        /// <summary>
        /// Unlike GetPredefinedFacades, this constraint adds ISingleFamilyFacade, so facade types
        /// that are not single-family cannot be requested here.
        /// </summary>
        bool TryGetPredefinedFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
                                                    where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        IEnumerable<TFacade> GetPredefinedFacades<TFacade>()
                                                    where TFacade : class, IPredefinedFamilyFacade;

        bool TryGetCustomFacade<TFacade>([MaybeNullWhen(false)] out TFacade facade)
                                                    where TFacade : class, ICustomFamilyFacade;

        IReadOnlyFamilyComposition AsReadOnly();
    }
}
