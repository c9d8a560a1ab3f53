/*
 * Typed view of a predefined family giving its id, the facade, an editable facade setter, the
 * untyped repository object and a Presence.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using DataProvider;
    using ProductDescriptionDeclarations;

    public interface IPredefinedFamily<TFacade> where TFacade : IPredefinedFamilyFacade
    {
        IFamilyFacadePropertiesSetter<TFacade> EditableFacade();

        FamilyId Id { get; }

        IPredefinedFamily AsRepositoryObject();

        TFacade Facade();

        Presence<TFacade> AsPresence();
    }
}
