using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a family whose products get no DWG view.
/// </summary>
public interface IDwgViewIsForbidden : IPredefinedFamilyFacade
{
}
