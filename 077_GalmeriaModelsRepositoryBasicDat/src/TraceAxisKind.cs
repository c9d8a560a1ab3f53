using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Позиция точки вставки производимых объектов к осевой линии трассы (угла ограничительной рамки с включением компонентов,
/// имеющих геометрию и расположенных вдоль оси, к осевой линии трассы).
/// </summary>
[LocalizeEnum(typeof(Resources.Strings), "TraceAxisKind")]
public enum TraceAxisKind
{
	/// <summary>
	/// Верхний левый угол.
	/// </summary>
	[DataEnumConstantName((int)TopLeft)]
	[LocalizeEnumMember("AxisTopLeft")]
	TopLeft = 0,

	/// <summary>
	/// Верх посередине.
	/// </summary>
	[DataEnumConstantName((int)TopCenter)]
	[LocalizeEnumMember("AxisTopCenter")]
	TopCenter = 1,

	/// <summary>
	/// Верхний правый угол.
	/// </summary>
	[DataEnumConstantName((int)TopRight)]
	[LocalizeEnumMember("AxisTopRight")]
	TopRight = 2,

	/// <summary>
	/// Слева посередине.
	/// </summary>
	[DataEnumConstantName((int)MiddleLeft)]
	[LocalizeEnumMember("AxisMiddleLeft")]
	MiddleLeft = 3,

	/// <summary>
	/// По центру.
	/// </summary>
	[DataEnumConstantName((int)MiddleCenter)]
	[LocalizeEnumMember("AxisMiddleCenter")]
	MiddleCenter = 4,

	/// <summary>
	/// Справа посередине.
	/// </summary>
	[DataEnumConstantName((int)MiddleRight)]
	[LocalizeEnumMember("AxisMiddleRight")]
	MiddleRight = 5,

	/// <summary>
	/// Нижний левый угол.
	/// </summary>
	[DataEnumConstantName((int)BottomLeft)]
	[LocalizeEnumMember("AxisBottomLeft")]
	BottomLeft = 6,

	/// <summary>
	/// Низ посередине.
	/// </summary>
	[DataEnumConstantName((int)BottomCenter)]
	[LocalizeEnumMember("AxisBottomCenter")]
	BottomCenter = 7,

	/// <summary>
	/// Нижний правый угол.
	/// </summary>
	[DataEnumConstantName((int)BottomRight)]
	[LocalizeEnumMember("AxisBottomRight")]
	BottomRight = 8,

	/// <summary>Соответствует позиции на осевой линии, указанной в самой структуре.</summary>
	[DataEnumConstantName((int)ByStructureAxis)]
	[LocalizeEnumMember("ByStructureAxis")]
	ByStructureAxis = 9
}
