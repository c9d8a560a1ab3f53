using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Типы суммирования.
/// </summary>
[DataEnum("744839A8-4BE2-443D-AA27-ADF0652721B8", isFlagsEnum: true)]
[LocalizeEnum(typeof(Resources.Strings), "SummationKind")]
public enum SummationKind
{
	/// <summary>
	/// Текстовое.
	/// </summary>
	[DataEnumConstantName((int)Text)]
	[LocalizeEnumMember("Textual")]
	Text = 0,

	/// <summary>
	/// Числовое.
	/// </summary>
	[DataEnumConstantName((int)Numeric)]
	[LocalizeEnumMember("Numeric")]
	Numeric = 1
}
