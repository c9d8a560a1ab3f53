using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate
{
    /// <summary>
    /// Данные о настройках графического оформления чертежа.
    /// </summary>
    [PredefinedFamily("7BBAE2C5-B48F-4978-B738-D83C2FCD40DB", nameof(DwgViewTemplateGraphicalLayout))]
    [FacadeComparer(typeof(DwgViewTemplateGraphicalLayoutEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
    public interface IDwgViewTemplateGraphicalLayout : ITemplateProduct, IDwgViewIsForbidden, ISingleFamilyFacade
    {        
        /// <summary>
        /// Назначение окна графического оформления чертежа.
        /// </summary>
        [FamilyProperty(nameof(GraphicalLayoutKind), nameof(GraphicalLayoutKind), nameof(DwgViewTemplateGraphicalLayout))]
        GraphicalLayoutKind GraphicalLayoutKind { get; }
    }
}
