using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// A connection point placed in the model space: its profile, size and alignment slots.
/// </summary>
public interface ISpaceConnectionPoint : IConnectionPoint, IPredefinedFamilyFacade
{
}
