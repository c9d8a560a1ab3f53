/*
 * Declares the writable side of anything that holds nested product instances and families;
 * IProduct and IProductInstance both extend it. SelectProductInstances applies an
 * IProductInstancesFilter and returns a List. AsReadOnly and AsFamilyComposition give the
 * read-only and the family-only interfaces.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Products
{
    public interface IProductInstanceComposition : IReadWriteRepositoryObject
    {
        IEnumerable<IProductInstance> NestedInstances { get; }

        List<IProductInstance> SelectProductInstances(IProductInstancesFilter filter);

        IReadOnlyProductInstanceComposition AsReadOnly();

        bool ContainsPredefinedFamilies<T>() where T : class, IPredefinedFamilyFacade;

        bool ContainsFamilies(IFamilyDescription familyDescription);

        bool ContainsFamilies(FamilyFacadeId facadeId);

        bool ContainsFamily(RepositoryObjectId repositoryObjectId);

        /// <summary>
        /// Returns false when no facade is found, and the facade may then be null; only
        /// single-family predefined facades are accepted.
        /// </summary>
        bool TryGetPredefinedFacade<T>([MaybeNullWhen(false)] out T facade)
                                                    where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        IEnumerable<T> GetPredefinedFacades<T>() where T : class, IPredefinedFamilyFacade;

        bool TryGetCustomFacade<T>([MaybeNullWhen(false)] out T facade)
                                                    where T : class, ICustomFamilyFacade;

        IFamilyComposition AsFamilyComposition();
    }
}
