using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a family that gives its object something to draw.
/// </summary>
public interface IDrawable : IPredefinedFamilyFacade
{
}
