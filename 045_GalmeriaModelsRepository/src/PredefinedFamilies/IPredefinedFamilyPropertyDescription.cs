namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using ObjectsProperties;

    /// <summary>
    /// Description of one property of a predefined family facade.
    /// </summary>
    public interface IPredefinedFamilyPropertyDescription : IPropertyDescription, IFacadePropertyInformationProvider
    {
    }
}
