/*
 * Adds to view-document families a reference to a hidden model object.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData;

public interface IBlanketObject : IViewDocumentFamily
{
    /// <summary>
    /// The id is typed as ProductInstanceId but serialized as InstanceId, and it cannot be edited.
    /// </summary>
    [PropertySerializedType(typeof(InstanceId))]
    [FamilyProperty("HiddenModelObject", ParameterName = "HiddenObject", GroupName = "HiddenObject",
        EditMode = PropertyEditMode.None)]
    ProductInstanceId HiddenObjectId { get; }
}
