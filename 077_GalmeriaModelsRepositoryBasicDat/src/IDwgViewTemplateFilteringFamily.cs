using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a family that filters the objects a DWG view template applies to.
/// </summary>
public interface IDwgViewTemplateFilteringFamily : IPredefinedFamilyFacade
{
}
