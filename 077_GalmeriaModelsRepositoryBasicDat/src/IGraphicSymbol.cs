using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a family that holds the graphic symbol of an object.
/// </summary>
public interface IGraphicSymbol : IPredefinedFamilyFacade
{
}
