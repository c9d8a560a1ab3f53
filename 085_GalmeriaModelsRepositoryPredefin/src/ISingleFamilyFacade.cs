namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Marks a predefined family that an object holds at most once.
    /// </summary>
    public interface ISingleFamilyFacade : IPredefinedFamilyFacade
    {
    }
}
