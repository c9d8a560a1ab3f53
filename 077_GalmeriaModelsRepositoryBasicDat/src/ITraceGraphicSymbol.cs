using Galmeria.ModelsRepository.BasicData.Common.Enums;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;
using System.Collections.Generic;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Представляет собой графическое обозначение на трассе.
/// </summary>
[PredefinedFamily("{F7B2D926-318E-45B2-9B34-DC83AC5D108C}", "GraphicSymbol")]
[FacadeComparer(typeof(TraceGraphicSymbolEqualityComparer))]
public interface ITraceGraphicSymbol : IGraphicSymbol, ISingleFamilyFacade
{
	/// <summary>
	/// Возвращает тип линии графического обозначения.
	/// </summary>
	/// <returns>Тип линии графического обозначения.</returns>
	[FamilyProperty("LineType", "LineType", "GraphicSymbol", PropertyEditMode.Dynamic, null, LockState.Unchangeable, null)]
	LineType LineType { get; }

	/// <summary>
	/// Возвращает офсеты точек.
	/// </summary>
	/// <returns>Офсеты точек.</returns>
	[FamilyProperty("OffsetPoints", "OffsetPoints", "GraphicSymbol", PropertyEditMode.Dynamic, null, LockState.Unchangeable, null)]
	IReadOnlyList<Position3D> OffsetPoints { get; }
}
