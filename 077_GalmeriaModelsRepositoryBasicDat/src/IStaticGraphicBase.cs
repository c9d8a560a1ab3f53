using Galmeria.CommonValueObjects;
using Galmeria.Localization;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Базовый интерфейс для статический графических элементов модели.
/// </summary>
public interface IStaticGraphicBase : IGraphic
{
	/// <summary>
	/// Возвращает цвет статической графики.
	/// </summary>
	/// <returns>Цвет статической графики.</returns>
	[FamilyProperty(
		"Color",
		"Color",
		"Graphics",
		PropertyEditMode.Dynamic,
		null,
		LockState.ReadOnly,
		null
	)]
	Color Color { get; }

	/// <summary>
	/// Направление резки графического элемента.
	/// </summary>
	/// <returns>Направление резки графического элемента.</returns>
	[FamilyProperty("CutDirection", "CuttingDirection", "Cutting", PropertyEditMode.Dynamic, null, LockState.Unchangeable, null)]
	Vector3 CutDirection { get; }

	/// <summary>
	/// Расстояние от начала графического элемента до начала резки.
	/// </summary>
	/// <returns>Расстояние от начала графического элемента до начала резки.</returns>
	[FamilyProperty("CutStart", "CutFrom", "Cutting", PropertyEditMode.Dynamic, null, LockState.Unchangeable, null)]
	Meter CutStart { get; }

	/// <summary>
	/// Расстояние от начала до конца резки графического элемента.
	/// </summary>
	/// <returns>Расстояние от начала до конца резки графического элемента.</returns>
	[FamilyProperty("CutLength", "CutLength", "Cutting", PropertyEditMode.Dynamic, null, LockState.Unchangeable, null)]
	Distance CutLength { get; }
}
