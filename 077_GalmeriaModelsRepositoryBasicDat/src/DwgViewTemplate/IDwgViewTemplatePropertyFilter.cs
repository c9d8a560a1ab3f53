#nullable enable

using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using System.Collections.Generic;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate
{
    /// <summary>
    /// Условия использования данного пояснения в указанных слоях по значениям параметров.
    /// </summary>
    [PredefinedFamily("314BF5CE-DF66-4161-8039-3C72A3E0DAB7", nameof(DwgViewTemplatePropertyFilter))]
    [FacadeComparer(typeof(DwgViewTemplatePropertyFilterEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
    public interface IDwgViewTemplatePropertyFilter : IDwgViewTemplateFilteringFamily, IMultipleFamilyFacade
    {
        /// <summary>
        /// Семейство для фильтрации.
        /// </summary>
        [FamilyProperty(nameof(OwningFamilyFilterId), nameof(FilterByFamilyId), nameof(DwgViewTemplatePropertyFilter))]
        InstanceId OwningFamilyFilterId { get; }

        /// <summary>
        /// Параметр для фильтрации.
        /// </summary>
        [FamilyProperty(nameof(PropertyId), nameof(PropertyId), nameof(DwgViewTemplatePropertyFilter), editMode: PropertyEditMode.ReadOnly)]
        DataValueFieldId PropertyId { get; }

        /// <summary>
        /// C# выражение для фильтрации.
        /// </summary>
        [FamilyProperty(nameof(Expression), nameof(Expression), nameof(DwgViewTemplatePropertyFilter), editMode: PropertyEditMode.Expression)]
        string Expression { get; }

        /// <summary>
        /// Условия фильтрации.
        /// </summary>
        [FamilyProperty(nameof(PropertyFilterConditions), nameof(PropertyFilterConditions), nameof(DwgViewTemplatePropertyFilter), editMode: PropertyEditMode.ReadOnly)]
        IReadOnlyList<DwgViewTemplatePropertyFilterCondition>? PropertyFilterConditions { get; }
    }
}
