/*
 * Covariant read-only typed view: the id, the facade and the untyped read-only family, with no
 * setters.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using DataProvider;

    public interface IReadOnlyPredefinedFamily<out TFacade>
        where TFacade : IPredefinedFamilyFacade
    {
        FamilyId Id { get; }

        IReadOnlyPredefinedFamily AsRepositoryObject();

        TFacade Facade();
    }
}
