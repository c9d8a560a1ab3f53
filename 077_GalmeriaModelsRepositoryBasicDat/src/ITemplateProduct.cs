using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Marks a family of template products (view and table templates).
/// </summary>
public interface ITemplateProduct : IPredefinedFamilyFacade
{
}
