using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate
{
    /// <summary>
    /// Условия использования данного пояснения в указанных слоях и чертежах.
    /// </summary>
    [PredefinedFamily("A4451444-9485-4848-9E37-8DF4D4314A69", nameof(DwgViewTemplateInstanceFilter))]
    [FacadeComparer(typeof(DwgViewTemplateInstanceFilterEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
    public interface IDwgViewTemplateInstanceFilter : IDwgViewTemplateFilteringFamily, IMultipleFamilyFacade
    {
        /// <summary>
        /// Ссылка на параметры графического оформления чертежа.
        /// </summary>
        [FamilyProperty(nameof(GraphicalLayoutMatcherId), nameof(GraphicalLayoutMatcherId), nameof(DwgViewTemplateInstanceFilter))]
        InstanceId GraphicalLayoutMatcherId { get; }

        /// <summary>
        /// Порядок правила соответствия (в окне графического оформления - правила фильтрации экземпляров).
        /// </summary>
        [FamilyProperty(nameof(SerialNumberInGraphicalLayoutMatcher), nameof(SerialNumber), nameof(DwgViewTemplateInstanceFilter))]
        int SerialNumberInGraphicalLayoutMatcher { get; }
    }
}
