using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a product family that view filters select products by.
/// </summary>
public interface IProductFilter : IPredefinedFamilyFacade
{
}
