/*
 * Exposes one member: a facade setter obtained with lock ignoring.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    public interface IPredefinedNotAttachedTransientFamily<TFacade> where TFacade : IPredefinedFamilyFacade
    {
        IFamilyFacadePropertiesSetter<TFacade> EditableFacadeWithLockIgnoring();
    }
}
