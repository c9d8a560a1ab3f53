using System.Collections.Generic;

namespace Galmeria.Utils
{
	/// <summary>
	/// A table row handed to the report writers: one cell per visible document column.
	/// </summary>
	public class Row : IRow
	{
		private readonly List<ICell> _cells = new List<ICell>();

		public Row()
		{
		}

		/// <summary>
		/// A row of the given number of empty cells.
		/// </summary>
		public Row(int cellCount)
		{
			for (int i = 0; i < cellCount; i++)
			{
				_cells.Add(new Cell(string.Empty));
			}
		}

		public List<ICell> Cells
		{
			get { return _cells; }
		}

		public List<string> Columns
		{
			get { return _cells.ConvertAll(cell => cell.Value); }
		}
	}

	public class Cell : ICell
	{
		public Cell(string value)
		{
			Value = value;
		}

		/// <summary>A cell whose text is a number (a spreadsheet writes it as one).</summary>
		public Cell(string value, bool isNumber)
			: this(value)
		{
			IsNumber = isNumber;
		}

		public bool IsNumber { get; set; }

		public string Value { get; set; }
	}
}
