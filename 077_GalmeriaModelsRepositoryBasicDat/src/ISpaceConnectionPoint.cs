using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// A connection point placed in the model space: its profile, size and alignment slots.
/// </summary>
[PredefinedFamily("{47552F19-18D6-4032-8046-7E581595E5B1}", "SpaceConnectionPoint")]
public interface ISpaceConnectionPoint : IConnectionPoint, IPredefinedFamilyFacade, ISingleFamilyFacade
{
}
