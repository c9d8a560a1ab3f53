using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate
{
    /// <summary>
    /// Условия использования данного пояснения в указанных слоях и чертежах.
    /// </summary>
    [PredefinedFamily("DE4D9948-2215-4310-9481-6C3901F1784C", nameof(DwgViewTemplateFamilyFilter))]
    [FacadeComparer(typeof(DwgViewTemplateFamilyFilterEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
    public interface IDwgViewTemplateFamilyFilter  : IDwgViewTemplateFilteringFamily
    {
        /// <summary>
        /// Экземпляр для фильтрации.
        /// </summary>
        [FamilyProperty(nameof(OwningInstanceFilterId), nameof(FilterByInstanceId), nameof(DwgViewTemplateFamilyFilter), categoryName: null)]
        InstanceId OwningInstanceFilterId { get; }
        
        /// <summary>
        /// Семейство экземпляра для фильтрации.
        /// </summary>
        [FamilyProperty(nameof(SelectedFamilyFacadeId), nameof(SelectedFamilyId), nameof(DwgViewTemplateFamilyFilter), categoryName: null)]
        FamilyFacadeId SelectedFamilyFacadeId { get; }

        /// <summary>
        /// Условие семейства.
        /// </summary>
        [FamilyProperty(nameof(FamilyCondition), nameof(ImposedCondition), nameof(DwgViewTemplateFamilyFilter), categoryName: null)]
        FilterByFamilyCondition FamilyCondition { get; }

        /// <summary>
        /// Порядок условия в проекции.
        /// </summary>
        [FamilyProperty(nameof(SerialNumberInInstanceFilter), nameof(SerialNumber), nameof(DwgViewTemplateFamilyFilter))]
        int SerialNumberInInstanceFilter { get; }
    }
}
