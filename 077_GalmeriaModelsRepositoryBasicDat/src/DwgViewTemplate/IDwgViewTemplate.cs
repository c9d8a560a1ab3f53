using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate
{
    /// <summary>
    /// Marks the families of a DWG view template product (039's template instance checker lets a
    /// graphical layout be placed only into such a product).
    /// </summary>
    public interface IDwgViewTemplate : ITemplateProduct
    {
    }
}
