using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate
{
    /// <summary>
    /// Экземпляр семейства, исключённый из применения семейства оформления по шаблону.
    /// </summary>
    public interface IProductInstanceExcludeFromApplyingFamilyByViewTemplate: IViewDocumentFamily
    {
        /// <summary>
        /// Идентификатор семейства экземпляра, исключённого из применения семейства оформления.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ProductInstanceId), nameof(ProductInstanceId), nameof(ViewParameters), lockState: LockState.ReadOnly)]
        ProductInstanceId ProductInstanceId { get; }
    }
}
