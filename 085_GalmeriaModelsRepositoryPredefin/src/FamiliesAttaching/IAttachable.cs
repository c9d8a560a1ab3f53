/*
 * Lets a caller make sure a single predefined family is attached and get back a transient setter
 * for its properties.
 */
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.ModelsRepository.PredefinedFamilies.FamiliesAttaching
{
    public interface IAttachable<TFamily>
        where TFamily : IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        ITransientFamilyFacadePropertiesSetter<TFamily> EnsureAttached();

    }
}
