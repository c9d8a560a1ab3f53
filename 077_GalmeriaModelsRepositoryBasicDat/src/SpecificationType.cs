using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Типы спецификации.
/// </summary>
[DataEnum("{0806CADF-8488-4D95-9910-8A5D5EED3AD8}", isFlagsEnum: true)]
[LocalizeEnum(typeof(Resources.Strings), "SpecificationType")]
public enum SpecificationType
{
	/// <summary>
	/// По видам оборудования.
	/// </summary>
	[DataEnumConstantName((int)ByEquipment)]
	[LocalizeEnumMember("EquipmentTypes")]
	ByEquipment = 0,

	/// <summary>
	/// По системам.
	/// </summary>
	[DataEnumConstantName((int)BySystem)]
	[LocalizeEnumMember("Systems")]
	BySystem = 1
}
