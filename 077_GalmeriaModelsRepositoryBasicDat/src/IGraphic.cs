using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a family that holds the graphics of an object.
/// </summary>
public interface IGraphic : IPredefinedFamilyFacade, ISingleFamilyFacade
{
}
