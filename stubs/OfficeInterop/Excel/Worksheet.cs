// Stand-in for Excel's worksheets and ranges (Excel cannot run here): a sheet keeps its cells (value, number format,
// alignment, font colour), column widths and merged areas in memory; only the members 020 calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        string Name { get; }

        /// <summary>Range["A1"], Range["A2", "A9"] or Range[Cells[r1, c1], Cells[r2, c2]].</summary>
        RangeAccessor Range { get; }

        Range Cells { get; }

        Range UsedRange { get; }
    }

    public class Worksheet : _Worksheet
    {
        internal sealed class CellData
        {
            public object Value;
            public object NumberFormat = "General";
            public object HorizontalAlignment;
            public object FontColor;
        }

        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;
        private readonly Dictionary<long, CellData> _cells = new Dictionary<long, CellData>();
        private readonly Dictionary<int, double> _columnWidths = new Dictionary<int, double>();
        private readonly List<int[]> _merged = new List<int[]>();

        internal Worksheet(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Any text is taken as a name here. Excel rejects a sheet name that is longer than 31
        /// characters, that holds characters such as : \ / ? * [ ], or that another sheet of the
        /// workbook already has.
        /// </summary>
        public string Name { get; set; }

        public RangeAccessor Range
        {
            get { return new RangeAccessor(this); }
        }

        public Range Cells
        {
            get { return new Range(this, 1, 1, MaxRows, MaxColumns); }
        }

        /// <summary>From A1 to the last row and column that hold a value or format (A1 alone on an empty sheet).</summary>
        public Range UsedRange
        {
            get
            {
                // The range always starts at A1 here. Excel's UsedRange starts at the first row
                // and column in use, so on a sheet whose data begins at C5 it starts at C5.
                int lastRow = 1, lastColumn = 1;
                foreach (long key in _cells.Keys)
                {
                    lastRow = Math.Max(lastRow, (int)(key / (MaxColumns + 1)));
                    lastColumn = Math.Max(lastColumn, (int)(key % (MaxColumns + 1)));
                }
                return new Range(this, 1, 1, lastRow, lastColumn);
            }
        }

        /// <summary>The merged areas as {first row, first column, last row, last column}.</summary>
        public IList<int[]> MergedAreas
        {
            get { return _merged; }
        }

        public double GetColumnWidth(int column)
        {
            double width;
            return _columnWidths.TryGetValue(column, out width) ? width : 8.43;
        }

        internal void SetColumnWidth(int column, double width)
        {
            _columnWidths[column] = width;
        }

        internal CellData GetCell(int row, int column, bool create)
        {
            long key = (long)row * (MaxColumns + 1) + column;
            CellData cell;
            if (!_cells.TryGetValue(key, out cell) && create)
            {
                cell = new CellData();
                _cells.Add(key, cell);
            }
            return cell;
        }

        internal IEnumerable<KeyValuePair<int[], object>> Values()
        {
            foreach (var pair in _cells)
                if (pair.Value.Value != null)
                    yield return new KeyValuePair<int[], object>(
                        new[] { (int)(pair.Key / (MaxColumns + 1)), (int)(pair.Key % (MaxColumns + 1)) }, pair.Value.Value);
        }

        /// <summary>Parses an A1-style address ("B7", "AA12", "A2:C4") into {row1, column1, row2, column2}.</summary>
        internal static int[] ParseAddress(string address)
        {
            string[] parts = address.Replace("$", "").Split(':');
            int[] first = ParseCell(parts[0]);
            int[] last = parts.Length > 1 ? ParseCell(parts[1]) : first;
            return new[] { first[0], first[1], last[0], last[1] };
        }

        private static int[] ParseCell(string cell)
        {
            int i = 0, column = 0;
            cell = cell.Trim().ToUpperInvariant();
            while (i < cell.Length && cell[i] >= 'A' && cell[i] <= 'Z')
                column = column * 26 + (cell[i++] - 'A' + 1);
            int row;
            // Columns past XFD and rows past 1048576 pass this check here. Excel rejects such
            // addresses with the same error.
            if (column == 0 || !int.TryParse(cell.Substring(i), out row) || row < 1)
                throw new COMException("Exception from HRESULT: 0x800A03EC ('" + cell + "' is no cell address)");
            return new[] { row, column };
        }
    }

    public class RangeAccessor
    {
        private readonly Worksheet _sheet;

        internal RangeAccessor(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public Range this[object Cell1]
        {
            get { return this[Cell1, null]; }
        }

        public Range this[object Cell1, object Cell2]
        {
            get
            {
                int[] a = Bounds(Cell1);
                int[] b = Cell2 == null || Cell2 is System.Reflection.Missing ? a : Bounds(Cell2);
                return new Range(_sheet, Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3]));
            }
        }

        private static int[] Bounds(object cell)
        {
            var range = cell as Range;
            if (range != null)
                return new[] { range.Row, range.Column, range.LastRow, range.LastColumn };
            return Worksheet.ParseAddress(Convert.ToString(cell));
        }
    }

    public class Range
    {
        private enum CountKind { Cells, Rows, Columns }

        private readonly Worksheet _sheet;
        private readonly CountKind _kind;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2)
            : this(sheet, row1, column1, row2, column2, CountKind.Cells)
        {
        }

        private Range(Worksheet sheet, int row1, int column1, int row2, int column2, CountKind kind)
        {
            _sheet = sheet;
            Row = row1;
            Column = column1;
            LastRow = row2;
            LastColumn = column2;
            _kind = kind;
        }

        public Worksheet Worksheet
        {
            get { return _sheet; }
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        internal int LastRow { get; private set; }

        internal int LastColumn { get; private set; }

        public Range Rows
        {
            get { return new Range(_sheet, Row, Column, LastRow, LastColumn, CountKind.Rows); }
        }

        public Range Columns
        {
            get { return new Range(_sheet, Row, Column, LastRow, LastColumn, CountKind.Columns); }
        }

        public int Count
        {
            get
            {
                int rows = LastRow - Row + 1, columns = LastColumn - Column + 1;
                // On the whole-sheet Cells range the product, 1048576 × 16384 = 2^34, does not fit
                // an int. Excel raises an overflow error for Count there.
                return _kind == CountKind.Rows ? rows : _kind == CountKind.Columns ? columns : rows * columns;
            }
        }

        /// <summary>The cell at (row, column) counted from this range's top-left cell, both one-based.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = Row + Convert.ToInt32(RowIndex) - 1, column = Column + Convert.ToInt32(ColumnIndex) - 1;
                if (row < 1 || column < 1 || row > Worksheet.MaxRows || column > Worksheet.MaxColumns)
                    throw new COMException("Exception from HRESULT: 0x800A03EC");
                return new Range(_sheet, row, column, row, column);
            }
        }

        /// <summary>
        /// One cell gives its value; several a one-based [rows, columns] array. A one-dimensional array set on the range
        /// fills each of its rows from the left (cells past the array's end get #N/A); a two-dimensional one goes cell by
        /// cell; any other value goes into every cell.
        /// </summary>
        public object Value2
        {
            get
            {
                if (Row == LastRow && Column == LastColumn)
                    return CellValue(Row, Column);
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { LastRow - Row + 1, LastColumn - Column + 1 }, new[] { 1, 1 });
                for (int r = Row; r <= LastRow; r++)
                    for (int c = Column; c <= LastColumn; c++)
                        values[r - Row + 1, c - Column + 1] = CellValue(r, c);
                return values;
            }
            set
            {
                var flat = value as object[];
                var grid = value as Array;
                for (int r = Row; r <= LastRow; r++)
                    for (int c = Column; c <= LastColumn; c++)
                    {
                        // Cells past the array's end get the text "#N/A" here. Excel stores the
                        // #N/A error value instead, which interop reads back as an integer error
                        // code, not as a string.
                        object cellValue = value;
                        if (flat != null)
                            cellValue = c - Column < flat.Length ? flat[c - Column] : "#N/A";
                        else if (grid != null && grid.Rank == 2)
                        {
                            int i = grid.GetLowerBound(0) + r - Row, j = grid.GetLowerBound(1) + c - Column;
                            cellValue = i <= grid.GetUpperBound(0) && j <= grid.GetUpperBound(1) ? grid.GetValue(i, j) : "#N/A";
                        }
                        _sheet.GetCell(r, c, true).Value = cellValue;
                    }
            }
        }

        /// <summary>The same as Value2 here: the stand-in keeps no dates or currency.</summary>
        public object Value
        {
            get { return Value2; }
            set { Value2 = value; }
        }

        public object NumberFormat
        {
            // Reads the format of the top-left cell only. Excel gives null when the cells of the
            // range have different formats.
            get { return First(d => d.NumberFormat, "General"); }
            set { ForEach(d => d.NumberFormat = value); }
        }

        public object HorizontalAlignment
        {
            // Reads the top-left cell only, and gives null when that cell's alignment was never
            // set. Excel gives null for mixed alignments and xlGeneral (1) for a cell never
            // aligned.
            get { return First(d => d.HorizontalAlignment, null); }
            set { ForEach(d => d.HorizontalAlignment = value); }
        }

        public object ColumnWidth
        {
            // Reads the first column's width only. Excel gives null when the columns of the range
            // differ in width.
            get { return _sheet.GetColumnWidth(Column); }
            set
            {
                for (int c = Column; c <= LastColumn; c++)
                    _sheet.SetColumnWidth(c, Convert.ToDouble(value));
            }
        }

        /// <summary>True when the range is exactly one merged area; setting true merges it, false splits what it touches.</summary>
        public object MergeCells
        {
            // A single cell inside a larger merged area reads false here. Excel reports True for
            // such a cell.
            get { return FindMerged() != null; }
            set
            {
                _sheet.MergedAreas.Remove(FindMerged());
                if (Convert.ToBoolean(value))
                    _sheet.MergedAreas.Add(new[] { Row, Column, LastRow, LastColumn });
            }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        internal object FontColor
        {
            get { return First(d => d.FontColor, 0); }
            set { ForEach(d => d.FontColor = value); }
        }

        private int[] FindMerged()
        {
            foreach (int[] area in _sheet.MergedAreas)
                if (area[0] == Row && area[1] == Column && area[2] == LastRow && area[3] == LastColumn)
                    return area;
            return null;
        }

        private object CellValue(int row, int column)
        {
            var cell = _sheet.GetCell(row, column, false);
            return cell == null ? null : cell.Value;
        }

        private object First(Func<Worksheet.CellData, object> get, object empty)
        {
            var cell = _sheet.GetCell(Row, Column, false);
            object value = cell == null ? null : get(cell);
            return value ?? empty;
        }

        private void ForEach(Action<Worksheet.CellData> set)
        {
            for (int r = Row; r <= LastRow; r++)
                for (int c = Column; c <= LastColumn; c++)
                    set(_sheet.GetCell(r, c, true));
        }
    }

    public class Font
    {
        private readonly Range _range;

        internal Font(Range range)
        {
            _range = range;
        }

        /// <summary>The OLE colour (0x00BBGGRR) of the range's text.</summary>
        public object Color
        {
            get { return _range.FontColor; }
            set { _range.FontColor = value; }
        }
    }
}
