/*
 * Same shape as IPredefinedFamily<TFacade>, except that its setter comes from
 * TransientEditableFacade instead of EditableFacade.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using DataProvider;
    using ProductDescriptionDeclarations;

    public interface IPredefinedTransientFamily<TFacade> where TFacade : IPredefinedFamilyFacade
    {
        IFamilyFacadePropertiesSetter<TFacade> TransientEditableFacade();

        FamilyId Id { get; }

        IPredefinedFamily AsRepositoryObject();

        TFacade Facade();

        Presence<TFacade> AsPresence();
    }
}
