using Galmeria.Localization;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Представляет фасет, позволяющий получить доступ к выбранному шаблону компоновки графического вида модели.
/// </summary>
[PredefinedFamily("90D43144-B925-4097-AF7F-2F0812243C85", "CurrentDwgViewTemplate")]
[FacadeComparer(typeof(CurrentDwgViewTemplateEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.HostApplicationComponent)]
public interface ICurrentDwgViewTemplate : IViewDocumentFamily, ISingleFamilyFacade
{
	/// <summary>
	/// Возвращает идентификатор шаблона компоновки графического вида модели.
	/// </summary>
	/// <returns>Идентификатор шаблона компоновки графического вида модели.</returns>
	[FamilyProperty("TemplateProductId", "ViewTemplate", "ViewParameters", PropertyEditMode.Dynamic, null, LockState.Normal, null)]
	[PropertySerializedType(typeof(RepositoryObjectId))]
	ProductId TemplateProductId { get; }
}
