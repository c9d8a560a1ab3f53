using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData.Common.Enums;

/// <summary>
/// Перечисление толщины линии (в сотых долях миллиметра).
/// </summary>
[LocalizeEnum(typeof(Resources.Strings), "LineWeight")]
public enum LineWeight
{
	/// <summary>
	/// 0,00 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight000")]
	LineWeight000 = 0,

	/// <summary>
	/// 0,05 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight005")]
	LineWeight005 = 5,

	/// <summary>
	/// 0,09 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight009")]
	LineWeight009 = 9,

	/// <summary>
	/// 0,13 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight013")]
	LineWeight013 = 13,

	/// <summary>
	/// 0,15 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight015")]
	LineWeight015 = 15,

	/// <summary>
	/// 0,18 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight018")]
	LineWeight018 = 18,

	/// <summary>
	/// 0,20 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight020")]
	LineWeight020 = 20,

	/// <summary>
	/// 0,25 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight025")]
	LineWeight025 = 25,

	/// <summary>
	/// 0,30 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight030")]
	LineWeight030 = 30,

	/// <summary>
	/// 0,35 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight035")]
	LineWeight035 = 35,

	/// <summary>
	/// 0,40 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight040")]
	LineWeight040 = 40,

	/// <summary>
	/// 0,50 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight050")]
	LineWeight050 = 50,

	/// <summary>
	/// 0,53 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight053")]
	LineWeight053 = 53,

	/// <summary>
	/// 0,60 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight060")]
	LineWeight060 = 60,

	/// <summary>
	/// 0,70 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight070")]
	LineWeight070 = 70,

	/// <summary>
	/// 0,80 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight080")]
	LineWeight080 = 80,

	/// <summary>
	/// 0,90 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight090")]
	LineWeight090 = 90,

	/// <summary>
	/// 1,00 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight100")]
	LineWeight100 = 100,

	/// <summary>
	/// 1,06 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight106")]
	LineWeight106 = 106,

	/// <summary>
	/// 1,20 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight120")]
	LineWeight120 = 120,

	/// <summary>
	/// 1,40 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight140")]
	LineWeight140 = 140,

	/// <summary>
	/// 1,58 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight158")]
	LineWeight158 = 158,

	/// <summary>
	/// 2,00 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight200")]
	LineWeight200 = 200,

	/// <summary>
	/// 2,11 мм.
	/// </summary>
	[LocalizeEnumMember("LineWeight211")]
	LineWeight211 = 211
}
