/*
 * Supplies system colours as CwColor values, converts between colours and strings, and looks up a
 * colour's defined name.
 */
namespace Galmeria.Utils
{
	public interface ICwSystemColors
	{
		CwColor ControlTextBrushColor { get; }
		CwColor WindowTextColor { get; }
		CwColor ControlTextColor { get; }
		CwColor WindowColor { get; }
		CwColor ConvertToColor(string colorName);
		string ConvertToString(CwColor color);
		string GetDefinedColorName(CwColor cwColor);
	}
}
