// Stand-in for Word's ranges, fields, sections and tables (Word cannot run here): kept in memory, only the members 020
// calls. A DOCPROPERTY field shows the document property it names once it is updated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// In-memory Word document model: tables of rows and cells with merge spans, fields held in
    /// ranges, and a section's header and footer; Fields.Update fills each DOCPROPERTY field's
    /// result from the document's properties.
    /// </summary>
    public class Range
    {
        private readonly Fields _fields;

        internal Range(Document document)
        {
            Document = document;
            _fields = new Fields(this);
            Text = string.Empty;
        }

        public Document Document { get; private set; }

        public string Text { get; set; }

        public Fields Fields
        {
            get { return _fields; }
        }
    }

    public class Fields : IEnumerable
    {
        private readonly List<Field> _items = new List<Field>();
        private readonly Range _owner;

        internal Fields(Range owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Field this[int index]
        {
            get { return _items[index - 1]; }
        }

        internal Field Add(string code)
        {
            var field = new Field(_owner.Document, code);
            _items.Add(field);
            return field;
        }

        /// <summary>Recomputes every field's result; returns 0, or the one-based index of the first field that fails.</summary>
        public int Update()
        {
            for (int i = 0; i < _items.Count; i++)
                if (!_items[i].Update())
                    return i + 1;
            return 0;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Field
    {
        internal Field(Document document, string code)
        {
            Code = new Range(document) { Text = code };
            Result = new Range(document);
        }

        public Range Code { get; private set; }

        public Range Result { get; private set; }

        internal bool Update()
        {
            // Only DOCPROPERTY fields are computed in this stub; any other field code keeps its
            // old result and counts as success, whereas Word evaluates every field type.
            string[] parts = Code.Text.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2 || !string.Equals(parts[0], "DOCPROPERTY", StringComparison.OrdinalIgnoreCase))
                return true;
            try
            {
                Result.Text = Convert.ToString(Code.Document.Properties[parts[1].Trim('"')].Value);
                return true;
            }
            catch (COMException)
            {
                Result.Text = "Error! Unknown document property name.";
                return false;
            }
        }
    }

    public class Section
    {
        private readonly List<HeaderFooter> _headers = new List<HeaderFooter>();
        private readonly List<HeaderFooter> _footers = new List<HeaderFooter>();

        internal Section(Document document)
        {
            // This stub gives one header and one footer per section, unlike Word, whose Headers
            // and Footers each hold three (primary, first page, even pages).
            _headers.Add(new HeaderFooter(document));
            _footers.Add(new HeaderFooter(document));
        }

        public IEnumerable Headers
        {
            get { return _headers; }
        }

        public IEnumerable Footers
        {
            get { return _footers; }
        }

        internal HeaderFooter PrimaryHeader
        {
            get { return _headers[0]; }
        }

        internal HeaderFooter PrimaryFooter
        {
            get { return _footers[0]; }
        }
    }

    public class HeaderFooter
    {
        internal HeaderFooter(Document document)
        {
            Range = new Range(document);
        }

        public Range Range { get; private set; }
    }

    public class Tables : IEnumerable
    {
        private readonly List<Table> _items = new List<Table>();
        private readonly Document _document;

        internal Tables(Document document)
        {
            _document = document;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Table this[int index]
        {
            get { return _items[index - 1]; }
        }

        /// <summary>A table of empty cells, put after the document's other tables.</summary>
        public Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior)
        {
            // Only the lower bound is checked in this stub; Word also rejects more than 63
            // columns.
            if (NumRows < 1 || NumColumns < 1)
                throw new COMException("The number must be between 1 and 63.");
            // The Range argument is ignored, so the table always goes to the end of the list,
            // while Word places it where the range lies and orders tables by position.
            var table = new Table(_document, NumRows, NumColumns);
            _items.Add(table);
            return table;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Table
    {
        private readonly Document _document;
        private readonly List<Row> _rows = new List<Row>();
        private readonly Columns _columns;

        internal Table(Document document, int rows, int columns)
        {
            _document = document;
            _columns = new Columns(columns);
            Rows = new Rows(this, _rows);
            for (int i = 0; i < rows; i++)
                Rows.Append();
        }

        public Rows Rows { get; private set; }

        public Columns Columns
        {
            get { return _columns; }
        }

        /// <summary>The cell at one-based (row, column); a cell merged into another no longer exists, as in Word.</summary>
        public Cell Cell(int Row, int Column)
        {
            if (Row < 1 || Row > _rows.Count || Column < 1 || Column > _columns.Count)
                throw new COMException("The requested member of the collection does not exist.");
            Cell cell = _rows[Row - 1].CellAt(Column);
            if (cell.MergedInto != null)
                throw new COMException("The requested member of the collection does not exist.");
            return cell;
        }

        internal Row NewRow(int index)
        {
            return new Row(this, _document, index, _columns.Count);
        }

        internal Cell RawCell(int row, int column)
        {
            return _rows[row - 1].CellAt(column);
        }
    }

    public class Columns
    {
        internal Columns(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    public class Rows : IEnumerable
    {
        private readonly Table _table;
        private readonly List<Row> _items;

        internal Rows(Table table, List<Row> items)
        {
            _table = table;
            _items = items;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Row First
        {
            get { return _items[0]; }
        }

        public Row this[int index]
        {
            get { return _items[index - 1]; }
        }

        /// <summary>A new empty row at the end (BeforeRow is not used by 020 and is ignored).</summary>
        public Row Add(ref object BeforeRow)
        {
            return Append();
        }

        internal Row Append()
        {
            Row row = _table.NewRow(_items.Count + 1);
            _items.Add(row);
            return row;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Row
    {
        private readonly List<Cell> _cells = new List<Cell>();

        internal Row(Table table, Document document, int index, int columns)
        {
            Index = index;
            for (int i = 1; i <= columns; i++)
                _cells.Add(new Cell(table, document, index, i));
        }

        public int Index { get; private set; }

        public float Height { get; set; }

        /// <summary>The row's cells that are not merged into another.</summary>
        public IEnumerable Cells
        {
            get { return _cells.FindAll(c => c.MergedInto == null); }
        }

        internal Cell CellAt(int column)
        {
            return _cells[column - 1];
        }
    }

    public class Cell
    {
        private readonly Table _table;

        internal Cell(Table table, Document document, int row, int column)
        {
            _table = table;
            RowIndex = row;
            ColumnIndex = column;
            Range = new Range(document);
            RowSpan = 1;
            ColumnSpan = 1;
        }

        public int RowIndex { get; private set; }

        public int ColumnIndex { get; private set; }

        public float Width { get; set; }

        /// <summary>
        /// Text here is exactly what was set, with no end-of-cell marker, unlike Word, where a
        /// cell's Range.Text ends in "\r\a".
        /// </summary>
        public Range Range { get; private set; }

        /// <summary>How many rows and columns this cell covers after merges.</summary>
        public int RowSpan { get; private set; }

        public int ColumnSpan { get; private set; }

        internal Cell MergedInto { get; private set; }

        /// <summary>
        /// Merges the rectangle from this cell to MergeTo into this cell; as in Word, the texts of the merged cells are
        /// joined, each non-empty one as its own paragraph.
        /// </summary>
        public void Merge(Cell MergeTo)
        {
            int lastRow = MergeTo.RowIndex + MergeTo.RowSpan - 1, lastColumn = MergeTo.ColumnIndex + MergeTo.ColumnSpan - 1;
            if (lastRow < RowIndex || lastColumn < ColumnIndex)
                throw new COMException("Cannot merge cells: the cell lies before the first one.");
            var texts = new List<string>();
            for (int r = RowIndex; r <= lastRow; r++)
                for (int c = ColumnIndex; c <= lastColumn; c++)
                {
                    Cell cell = _table.RawCell(r, c);
                    if (cell.MergedInto != null && cell.MergedInto != this)
                        throw new COMException("Cannot merge cells: the area overlaps another merged cell.");
                    if (cell.Range.Text.Length != 0)
                        texts.Add(cell.Range.Text);
                    if (cell != this)
                    {
                        cell.Range.Text = string.Empty;
                        cell.MergedInto = this;
                    }
                }
            Range.Text = string.Join("\r", texts);
            RowSpan = lastRow - RowIndex + 1;
            ColumnSpan = lastColumn - ColumnIndex + 1;
        }
    }
}
