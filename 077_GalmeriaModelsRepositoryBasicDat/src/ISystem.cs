using Galmeria.CommonValueObjects;
using Galmeria.Localization;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Представляет интерфейс, позволяющий получить фасетные характеристики системы для
/// технологических объектов, входящих в систему.
/// </summary>
[PredefinedFamily("{2E2552AF-4D0C-4106-92BD-02828B90D18D}", "System")]
[FacadeComparer(typeof(SystemEqualityComparer))]
public interface ISystem : ISingleFamilyFacade
{
	/// <summary>
	/// Возвращает наименование системы.
	/// </summary>
	/// <returns>Наименование системы.</returns>
	[FamilyProperty("Name", "SystemName", "System", PropertyEditMode.Dynamic, null, LockState.Normal, null)]
	string Name { get; }

	/// <summary>
	/// Возвращает цвет для выделения нарисованных объектов принадлежащих системе.
	/// </summary>
	/// <returns>Цвет системы.</returns>
	[FamilyProperty("HighlightColor", "Color", "System", PropertyEditMode.Dynamic, null, LockState.Normal, null)]
	Color HighlightColor { get; }
}
