namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Marks a facade of a predefined family (an interface declared with PredefinedFamilyAttribute).
    /// </summary>
    public interface IPredefinedFamilyFacade : IFamilyFacadeBase
    {
    }
}
