using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate
{
    /// <summary>
    /// Окна графического оформления для проекций.
    /// </summary>
    [PredefinedFamily("78F1B4D1-1B8A-4C6E-B613-60F23E97C495", nameof(DwgViewTemplateGraphicalLayoutMatcher))]
    [FacadeComparer(typeof(DwgViewTemplateGraphicalLayoutMatcherEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
    public interface IDwgViewTemplateGraphicalLayoutMatcher : IDwgViewTemplateFilteringFamily, IMultipleFamilyFacade
    {
        /// <summary>
        /// Ссылка на параметры графического оформления чертежа.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(GraphicalLayoutId), nameof(GraphicalLayoutId), nameof(DwgViewTemplateGraphicalLayoutMatcher))]
        ProductInstanceId GraphicalLayoutId { get; }

        /// <summary>
        /// Порядок правила соответствия в проекции.
        /// </summary>
        [FamilyProperty(nameof(SerialNumberInViewTemplate), nameof(SerialNumber), nameof(DwgViewTemplateGraphicalLayoutMatcher))]
        int SerialNumberInViewTemplate { get; }
    }
}
