using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData.Common.Enums;

/// <summary>
/// Перечисление типа линии.
/// </summary>
[DataEnum("{C4C2403A-4F68-4302-BD5A-0EAA13E0D3A7}", isFlagsEnum: false)]
[LocalizeEnum(typeof(Resources.Strings), "LineType")]
public enum LineType
{
	/// <summary>
	/// Линия.
	/// </summary>
	[DataEnumConstantName((int)Continuous)]
	[LocalizeEnumMember("Continuous")]
	Continuous = 0,

	/// <summary>
	/// Линия пунктирная.
	/// </summary>
	[DataEnumConstantName((int)Dashed)]
	[LocalizeEnumMember("Dashed")]
	Dashed = 1,

	/// <summary>
	/// Линия-точка-пунктир тонкий.
	/// </summary>
	[DataEnumConstantName((int)DashDotThin)]
	[LocalizeEnumMember("DashDotThin")]
	DashDotThin = 2,

	/// <summary>
	/// Линия-точка-пунктир толстый.
	/// </summary>
	[DataEnumConstantName((int)DashDotThick)]
	[LocalizeEnumMember("DashDotThick")]
	DashDotThick = 3
}
