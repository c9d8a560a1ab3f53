/*
 * Column description: its text, column number, width and whether its text wraps.
 */
namespace Galmeria.Reflection
{
	public interface IColumnAttribute
	{
		string Text { get; set; }
		int ColumnNumber { get; set; }
		int Width { get; set; }
		bool WordWrap { get; set; }
	}
}
