using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a family that view documents hold.
/// </summary>
public interface IViewDocumentFamily : IPredefinedFamilyFacade
{
}
