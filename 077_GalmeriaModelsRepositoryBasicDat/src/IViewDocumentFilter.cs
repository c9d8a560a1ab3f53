using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a view-document family that filters what the view shows.
/// </summary>
public interface IViewDocumentFilter : IPredefinedFamilyFacade
{
}
