/*
 * Typed attach context exposing the IAttachable for a facade type that is both predefined and
 * single.
 */
namespace Galmeria.ModelsRepository.FamiliesAttaching
{
    using PredefinedFamilies;
    using PredefinedFamilies.FamiliesAttaching;

    public interface IAttachFamilyProcessingContext<TFamily> : IAttachableFamilyProcessingContext
        where TFamily : IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        IAttachable<TFamily> Attachable { get; }
    }
}
