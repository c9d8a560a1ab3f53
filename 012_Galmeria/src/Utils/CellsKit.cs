using System.Collections.Generic;

namespace Galmeria.Utils
{
	/// <summary>
	/// The cells of a table that span more than one row or column, by their one-based sheet position (row, column).
	/// </summary>
	public class CellsKit
	{
		private readonly Dictionary<CellPosition, Cell> _cellsToMerge = new Dictionary<CellPosition, Cell>();

		/// <summary>
		/// The spanning cells of rows, the first of them at sheet row firstRow.
		/// </summary>
		public CellsKit(IList<IRow> rows, int firstRow)
		{
			for (int i = 0; i < rows.Count; i++)
			{
				for (int j = 0; j < rows[i].Cells.Count; j++)
				{
					var cell = rows[i].Cells[j] as Cell;
					if (cell != null && (cell.CollumnSpan > 1 || cell.RowSpan > 1))
						_cellsToMerge.Add(new CellPosition(firstRow + i, j + 1), cell);
				}
			}
		}

		public Dictionary<CellPosition, Cell> CellsToMerge
		{
			get { return _cellsToMerge; }
		}
	}

	public struct CellPosition
	{
		public CellPosition(int row, int column)
		{
			Row = row;
			Column = column;
		}

		public int Row { get; private set; }

		public int Column { get; private set; }
	}
}
