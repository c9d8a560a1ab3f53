using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate
{
    /// <summary>
    /// Переопределение имени слоя для экземпляра семейства.
    /// </summary>
    [PredefinedFamily("A7D0D6AB-D80E-4284-B874-60C6C05E2BEB", nameof(ProductInstanceUserDefinedLayer))]
    [FacadeComparer(typeof(ProductInstanceUserDefinedLayerEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
    public interface IProductInstanceUserDefinedLayer: IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Идентификатор переопределяемого экземпляра.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ProductInstanceId), nameof(ProductInstanceId), nameof(ViewParameters), lockState: LockState.ReadOnly)]
        ProductInstanceId ProductInstanceId { get; }

        /// <summary>
        /// Имя слоя.
        /// </summary>
        [FamilyProperty(nameof(LayerName), nameof(LayerName), nameof(ViewParameters), lockState: LockState.ReadOnly)]
        string LayerName { get; }
    }
}
