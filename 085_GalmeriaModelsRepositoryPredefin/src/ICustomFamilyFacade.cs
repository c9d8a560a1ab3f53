namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Marks a facade of a custom family (an interface declared with CustomFamilyFacadeAttribute).
    /// </summary>
    public interface ICustomFamilyFacade : IFamilyFacadeBase
    {
    }
}
