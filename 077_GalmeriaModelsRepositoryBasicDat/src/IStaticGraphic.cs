using System.Collections.Generic;
using Galmeria.Localization;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Представляет интерфейс, позволяющий получить объект, содержащий данные о поверхности,
/// определяемой его вершинами и ориентированным многоугольником, построенным для описания этой
/// поверхности. При экспорте в соответствующий формат ориентированный многоугольник позволяет
/// определить, какая сторона является лицевой поверхностью с таким расчётом, чтобы лицевая
/// поверхность была обращена вовне.
/// </summary>
[PredefinedFamily("{6D682275-D7CD-47D1-9B23-E56DEFA7B364}", "Graphics")]
[FacadeComparer(typeof(StaticGraphicEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.FoundationComponent)]
public interface IStaticGraphic : IStaticGraphicBase
{
	/// <summary>
	/// Возвращает список вершин ориентированного многоугольника, построенного для описания
	/// поверхности.
	///
	/// Порядок следования идентификаторов вершин в списке представляет описание поверхности.
	/// Для указываемых вершин, которые имеют координаты, задающие перемещение по часовой стрелке,
	/// внешняя сторона поверхности определится по нормали. Для указываемых вершин, которые
	/// имеют координаты, задающие перемещение против часовой стрелки, внутренняя ориентация
	/// поверхности определится по нормали.
	///
	/// При экспорте в формат STL-файла нормаль в каждом треугольнике строится из вершины по индексу
	/// по индексу кратному трём.
	/// </summary>
	/// <returns>Список вершин ориентированного многоугольника, построенного для описания поверхности.</returns>
	[FamilyProperty("Vertices", "Vertices", "Graphics", PropertyEditMode.Static, null, LockState.ReadOnly, null)]
	IReadOnlyList<Position3D> Vertices { get; }

	/// <summary>
	/// Возвращает список идентификаторов вершин треугольников, построенных для описания поверхности.
	///
	/// Количество идентификаторов кратно трём.
	///
	/// Для указываемых вершин, которые имеют координаты, задающие перемещение по часовой стрелке,
	/// внешняя сторона поверхности определится по нормали. Для указываемых вершин, которые
	/// имеют координаты, задающие перемещение против часовой стрелки, внутренняя ориентация
	/// поверхности определится по нормали.
	///
	/// При экспорте в формат STL-файла нормаль в каждом треугольнике строится из вершины по индексу
	/// по индексу кратному трём.
	/// </summary>
	/// <returns>
	/// Список идентификаторов вершин треугольников, построенных для описания поверхности.
	/// </returns>
	[FamilyProperty("Faces", "Faces", "Graphics", PropertyEditMode.None, null, LockState.ReadOnly, null)]
	IReadOnlyList<int> Faces { get; }
}
