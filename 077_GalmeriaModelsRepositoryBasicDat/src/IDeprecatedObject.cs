using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a product as deprecated; 045's ConcurrentProductRestorer removes every such mark when the product is restored.
/// </summary>
[PredefinedFamily("{7B4F186A-ACCA-4203-8729-59181B591B71}", "DeprecatedObject")]
public interface IDeprecatedObject : IPredefinedFamilyFacade, ISingleFamilyFacade
{
}
