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
    [PredefinedFamily("DE4D9948-2215-4310-9481-6C3901F1784C", nameof(DwgViewTemplateFamilyFilter))]
    [FacadeComparer(typeof(DwgViewTemplateFamilyFilterEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
    public interface IDwgViewTemplateFamilyFilter  : IDwgViewTemplateFilteringFamily, IMultipleFamilyFacade
    {
        /// <summary>
        /// Экземпляр для фильтрации.
        /// </summary>
        [FamilyProperty(nameof(OwningInstanceFilterId), nameof(FilterByInstanceId), nameof(DwgViewTemplateFamilyFilter))]
        InstanceId OwningInstanceFilterId { get; }
        
        /// <summary>
        /// Семейство экземпляра для фильтрации.
        /// </summary>
        [FamilyProperty(nameof(SelectedFamilyFacadeId), nameof(SelectedFamilyId), nameof(DwgViewTemplateFamilyFilter))]
        FamilyFacadeId SelectedFamilyFacadeId { get; }

        /// <summary>
        /// Условие семейства.
        /// </summary>
        [FamilyProperty(nameof(FamilyCondition), nameof(ImposedCondition), nameof(DwgViewTemplateFamilyFilter))]
        FilterByFamilyCondition FamilyCondition { get; }

        /// <summary>
        /// Порядок условия в проекции.
        /// </summary>
        [FamilyProperty(nameof(SerialNumberInInstanceFilter), nameof(SerialNumber), nameof(DwgViewTemplateFamilyFilter))]
        int SerialNumberInInstanceFilter { get; }
    }
}
