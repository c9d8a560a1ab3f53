/*
 * Fills a Word document with rows. Write prepares the document from a template and binds the
 * template's first table, then appends each row cell by cell. Cells that span several rows or
 * columns are recorded, and once all rows exist their spans are merged. Custom field values are
 * set last, and Word is always released. Span starts and sizes are kept in a dictionary between
 * AddRow and MergeCells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Object = System.Object;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.UI;
using Galmeria.Utils;

namespace Galmeria.DocumentReport
{
    public class MSWordReportGenerator : MSWordReport
    {
        /// <summary>
        /// Holds a 1-based row and column and serves both as a start cell and as the extra rows and
        /// columns a span covers. As a dictionary key it compares by reference, since Equals and
        /// GetHashCode are not overridden.
        /// </summary>
        private class Coord
        {
            public Coord(int row, int col)
            {
                _row = row;
                _col = col;
            }

            public int Row
            {
                get { return _row; }
            }

            public int Col
            {
                get { return _col; }
            }

            private int _row;
            private int _col;
        }

        /// <summary>
        /// Создает таблицу
        /// </summary>
        /// <param name="colls">Набор колонок</param>
        public void MakeTable(List<ColumnInfo> colls)
        {
            if (!DataGridObjects.IsFv)
            {
                GalvaRio.Utils.MessageBox.Show(Studio.MessageStrs.BOX_MESSAGE,
                    Studio.MessageStrs.BOX_TITLE, BvMessageBoxButton.OK, BvMessageBoxImage.Information);
                return;
            }

            // Creates a one-row table with one cell per column, so the cell enumerator below
            // yields exactly one cell per column. Column widths and the 15 mm row height are given
            // in millimetres and converted to points.
            MakeTable(colls.Count, 1);
            Microsoft.Office.Interop.Word.Row tableRow = table.Rows.First;
            tableRow.Height = app.MillimetersToPoints(15);

            System.Collections.IEnumerator cellEnm = tableRow.Cells.GetEnumerator();
            foreach (ColumnInfo coll in colls)
            {
                cellEnm.MoveNext();
                Microsoft.Office.Interop.Word.Cell cell = cellEnm.Current as Microsoft.Office.Interop.Word.Cell;
                cell.Width = app.MillimetersToPoints(coll.Width);
                // A column without a name gets an empty header cell.
                string fieldName = "";
                if (coll.Name != null)
                {
                    fieldName = ResourceExtractor.ExtractString(coll.Name);
                }
                cell.Range.Text = fieldName;
            }
        }

        public IProgress Progress
        {
            get { return _progressControl; }
            set { _progressControl = value; } 
        }

        /// <summary>
        /// Binds table to the template's first table; the result is true only when the template has
        /// no table.
        /// </summary>
        public bool PrepareTable()
        {
            if (!DataGridObjects.IsFv)
            {
                GalvaRio.Utils.MessageBox.Show(Studio.MessageStrs.BOX_MESSAGE,
                    Studio.MessageStrs.BOX_TITLE, BvMessageBoxButton.OK, BvMessageBoxImage.Information);
                return false;
            }

            GetFirstTable();
            if (table == null)
            {
                return true;
            }
            return false;
        }
        
        public void AddRow(string[] rowData)
        {
            if (!DataGridObjects.IsFv)
            {
                return;
            }

            Object autoFit = Type.Missing;
            int ColIndex = 1;
            // rowNum is the row count before the append, so the text goes into what was the last
            // row and the new row stays empty for the next call. Example: a header plus one empty
            // row gives a count of 2, a third row is added, and row 2 is filled.
            int rowNum = table.Rows.Count;
            table.Rows.Add(ref autoFit);

            foreach (string data in rowData)
            {
                Microsoft.Office.Interop.Word.Cell cell = table.Cell(rowNum, ColIndex);
                cell.Range.Text = data;
                ColIndex++;
            }
        }

        /// <summary>
        /// Uses the same filling rule as the public AddRow, but drops cells past the table's column
        /// count: five cells written into three columns fill only the first three. Each element
        /// must be a Galmeria.Utils.Cell, or the cast in the foreach throws.
        /// </summary>
        private void AddRow(IEnumerable<ICell> rowData)
        {
            Object autoFit = Type.Missing;
            int ColIndex = 1;
            int rowNum = table.Rows.Count;
            table.Rows.Add(ref autoFit);

            foreach (Galmeria.Utils.Cell data in rowData)
            {
                Microsoft.Office.Interop.Word.Cell cell = table.Cell(rowNum, ColIndex);
                cell.Range.Text = data.Value;

                // Stores how far the span reaches beyond its start. Example: a cell at row 3,
                // column 2 with CollumnSpan 2 and RowSpan 1 gives key (3, 2) and value (0, 1),
                // which MergeCells turns into a merge up to (3, 3).
                if (data.CollumnSpan > 1 || data.RowSpan > 1)
                {
                    _cellCordToMerge.Add(new Coord(rowNum, ColIndex), new Coord(data.RowSpan - 1, data.CollumnSpan - 1));
                }

                ColIndex++;
                if (ColIndex > table.Columns.Count)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Runs after all rows are added, because a span can reach rows that did not yet exist when
        /// the start cell was written. The spans are merged from the rightmost start column on: a
        /// merge shifts the column indexes of the cells to its right in Word, never those to its left.
        /// </summary>
        private void MergeCells()
        {
            foreach (KeyValuePair<Coord, Coord> cellPair in _cellCordToMerge.OrderByDescending(pair => pair.Key.Col))
            {
                int startRow = cellPair.Key.Row;
                int startCol = cellPair.Key.Col;

                int endRow = startRow + cellPair.Value.Row;
                int endCol = startCol + cellPair.Value.Col;

                Microsoft.Office.Interop.Word.Cell cell = table.Cell(startRow, startCol);

                string expectedText = cell.Range.Text;
                // Every covered cell, the start cell included, is emptied so that the merge joins
                // blank cells. The start text is then written back, so the merged cell holds only
                // that text.
                for (int row = startRow; row <= endRow; row++)
                {
                    for (int col = startCol; col <= endCol; col++)
                    {
                        Microsoft.Office.Interop.Word.Cell toMergeCell = table.Cell(row, col);
                        toMergeCell.Range.Text = string.Empty;
                    }
                }

                cell.Range.Text = expectedText;
                cell.Merge(table.Cell(endRow, endCol));
            }
        }

        public void Write(IList<Galmeria.Utils.Row> rows, string templatePath)
        {
            Write(rows, templatePath, null);
        }

        /// <summary>
        /// The finally block runs ReleaseApplication even when PrepareDocument fails or an
        /// exception is thrown, so a started Word instance is left visible to the user.
        /// </summary>
        public void Write(IList<Galmeria.Utils.Row> rows, String templatePath, ICustomFieldValuesSource customFieldValuesSource)
        {
            try
            {
                TemplatePath = templatePath;
                if (!PrepareDocument())
                {
                    return;
                }

                PrepareTable();
                for (int i = 0; i < rows.Count; i++)
                {
                    AddRow(rows[i].Cells);
                }

                MergeCells();

                if (customFieldValuesSource != null)
                {
                    SetCustomFieldValues(customFieldValuesSource);
                }
            }
            finally
            {
                ReleaseApplication();
            }
        }

        private IDictionary<Coord, Coord> _cellCordToMerge = new Dictionary<Coord, Coord>();
        private IProgress _progressControl;
    }
}
