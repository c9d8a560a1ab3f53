using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Представляет информацию о наименовании вида.
/// </summary>
[PredefinedFamily("{6E83A908-1E5E-4C86-B390-8B13224B589E}", "ViewName")]
[FacadeComparer(typeof(ViewNameEqualityComparer))]
public interface IViewName : IViewDocumentFamily, ISingleFamilyFacade
{
	/// <summary>
	/// Возвращает наименование вида.
	/// </summary>
	/// <returns>Наименование вида.</returns>
	[FamilyProperty("Name", "ViewName", "ViewParameters", PropertyEditMode.Dynamic, null, LockState.Normal, null)]
	string ViewName { get; }
}
