using System.Collections.Generic;

namespace Galmeria.Utils
{
	/// <summary>
	/// One row of a table exchanged with spreadsheets and reports (the header rows included).
	/// </summary>
	public interface IRow
	{
		List<ICell> Cells { get; }

		/// <summary>
		/// The cell texts in order, as the importers read them.
		/// </summary>
		List<string> Columns { get; }
	}

	/// <summary>
	/// One cell of an <see cref="IRow"/>.
	/// </summary>
	public interface ICell
	{
		string Value { get; set; }
	}
}
