/*
 * Declares the read-only side of anything that holds nested product instances and families;
 * IReadOnlyProduct and IReadOnlyProductInstance extend it. Unlike the writable composition,
 * SelectProductInstances returns an IEnumerable rather than a List. This interface also adds
 * ContainsProductInstance, ContainsCustomFamilies and GetPredefinedFacadeOrThrow.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Products
{
    public interface IReadOnlyProductInstanceComposition : IReadOnlyRepositoryObject
    {
        IEnumerable<IReadOnlyProductInstance> NestedInstances { get; }

        bool ContainsProductInstance(IReadOnlyProductInstance productInstance);

        IEnumerable<IReadOnlyProductInstance> SelectProductInstances(IProductInstancesFilter filter);

        IReadOnlyFamilyComposition AsFamilyComposition();

        bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade;

        bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade;

        bool ContainsFamilies(IFamilyDescription familyDescription);

        bool ContainsFamily(RepositoryObjectId repositoryObjectId);

        bool ContainsFamilies(FamilyFacadeId facadeId);

        bool TryGetPredefinedFacade<T>([MaybeNullWhen(false)] out T facade) 
                                                    where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        IEnumerable<T> GetPredefinedFacades<T>() where T : class, IPredefinedFamilyFacade;

        /// <summary>
        /// Throwing counterpart of TryGetPredefinedFacade; both accept only single-family
        /// predefined facades.
        /// </summary>
        T GetPredefinedFacadeOrThrow<T>()
                                                      where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        /// <summary>
        /// Returns false when no custom facade of type T is found, and the facade may then be null.
        /// </summary>
        bool TryGetCustomFacade<T>([MaybeNullWhen(false)] out T facade) where T : class, ICustomFamilyFacade;
    }
}
