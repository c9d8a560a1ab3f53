using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Представляет собой точки поверхности трассы, по которой может быть упорядочено добавления узлов
/// трассы.
/// </summary>
[PredefinedFamily("3B1836D5-18DD-4235-AB29-713D9B57EA9F", "TraceSurfaceIncutPoints")]
[FacadeComparer(typeof(TraceSurfaceIncutPointsComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.FoundationComponent)]
public interface ITraceSurfaceIncutPoints : ISingleFamilyFacade
{
	/// <summary>
	/// Возвращает координаты точек, описывающие поверхность трассы.
	/// </summary>
	/// <returns>Координаты точек, описывающие поверхность трассы.</returns>
	[FamilyProperty("TraceSurfaceIncutPoints", "TraceSurfaceIncutPoints", "TraceSurfaceIncutPoints", PropertyEditMode.Static, null, LockState.ReadOnly, null)]
	SurfaceIncutPoints Points { get; }
}
