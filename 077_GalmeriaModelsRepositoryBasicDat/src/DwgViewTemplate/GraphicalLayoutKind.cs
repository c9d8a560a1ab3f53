using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Вид графической раскладки.
/// </summary>
[DataEnum("8F4C104F-23E1-47E4-BB3E-8D315FDA6228")]
[LocalizeEnum(typeof(Resources.Strings), "GraphicalLayoutKind")]
public enum GraphicalLayoutKind
{
	/// <summary>
	/// Точечная.
	/// </summary>
	[DataEnumConstantName((int)PointBased)]
	[ForbiddenFamilyFacades(typeof(IAxis))]
	[LocalizeEnumMember("PointBased")]
	PointBased = 0,

	/// <summary>
	/// Линейная.
	/// </summary>
	[DataEnumConstantName((int)Linear)]
	[ObligatoryFamilyFacades(typeof(IAxis))]
	[LocalizeEnumMember("Linear")]
	Linear = 1
}
