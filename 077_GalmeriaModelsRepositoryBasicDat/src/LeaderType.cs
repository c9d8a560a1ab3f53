using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Тип выноски у позиционной линии осевой линии.
/// </summary>
[LocalizeEnum(typeof(Resources.Strings), "LeaderType")]
public enum LeaderType
{
	/// <summary>
	/// Простая.
	/// </summary>
	[LocalizeEnumMember("SimpleLeader")]
	Simple,

	/// <summary>
	/// Многострочная.
	/// </summary>
	[LocalizeEnumMember("MultilineLeader")]
	Multiline,

	/// <summary>
	/// С уклоном.
	/// </summary>
	[LocalizeEnumMember("SlopeLeader")]
	Slope
}
