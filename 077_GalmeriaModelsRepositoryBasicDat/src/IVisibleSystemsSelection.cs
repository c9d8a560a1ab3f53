using System.Collections.Generic;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Представляет информацию о выборе видимых систем.
/// </summary>
[PredefinedFamily("{12940805-C699-4AE5-B0BB-923AC2E31261}", "VisibleSystemsSelection")]
[FacadeComparer(typeof(VisibleSystemsSelectionEqualityComparer))]
public interface IVisibleSystemsSelection : ISingleFamilyFacade, IViewDocumentFilter
{
	/// <summary>
	/// Возвращает идентификаторы скрытых систем.
	/// </summary>
	/// <returns>Идентификаторы скрытых систем.</returns>
	[FamilyProperty("HiddenSystemProductIds", "VisibleSystems", "System", PropertyEditMode.Dynamic, null, LockState.ReadOnly, null)]
	IReadOnlyList<RepositoryObjectId> HiddenSystemIds { get; }
}
