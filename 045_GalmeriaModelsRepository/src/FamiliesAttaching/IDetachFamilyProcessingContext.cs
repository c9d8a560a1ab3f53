namespace Galmeria.ModelsRepository.FamiliesAttaching
{
    using PredefinedFamilies;

    /// <summary>
    /// Processing context for detaching one single-instance predefined family facade.
    /// </summary>
    public interface IDetachFamilyProcessingContext<TFamily> : IAttachableFamilyProcessingContext
        where TFamily : IPredefinedFamilyFacade, ISingleFamilyFacade
    {
    }
}
