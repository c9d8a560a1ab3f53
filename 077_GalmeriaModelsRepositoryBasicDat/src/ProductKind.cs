using Galmeria.DataEnum;
using Galmeria.Localization;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Вид объекта документа модели.
/// </summary>
[DataEnum("{E67CF63F-CA7C-41CB-930A-7DFE7E83D128}", isFlagsEnum: false)]
[LocalizeEnum(typeof(Resources.Strings), "ProductKind")]
public enum ProductKind
{
	/// <summary>
	/// Спроектированный компонент.
	/// </summary>
	[DataEnumConstantName((int)Designed)]
	[LocalizeEnumMember("DesignedComponent")]
	Designed = 0,

	/// <summary>
	/// Каталоговый компонент.
	/// </summary>
	[DataEnumConstantName((int)Cataloged)]
	[LocalizeEnumMember("CatalogedComponent")]
	Cataloged = 1,

	/// <summary>
	/// Импортированный компонент.
	/// </summary>
	[DataEnumConstantName((int)Imported)]
	[LocalizeEnumMember("ImportedComponent")]
	Imported = 2,

	/// <summary>
	/// Графический элемент.
	/// </summary>
	[DataEnumConstantName((int)Graphic)]
	[LocalizeEnumMember("GraphicElement")]
	Graphic = 3
}
