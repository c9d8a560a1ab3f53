/*
 * Exports tabular data to a new Excel worksheet through COM interop, and reads the first non-empty
 * worksheet of an existing .xls file back into rows. The table is held in an AcadTableData, filled
 * either from a Report built over a record type and list or passed in together with a CellsKit of
 * merge spans. Export must run MakeExcelApp first, because MakeTable and GenerateRows write into
 * the _worksheet it sets, and MakeTable styles the columns before GenerateRows writes values.
 * Reading keeps its own Excel instance in _app, which Read quits once the data is copied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Galmeria.Studio;
using Galmeria.Utils;
using static GalvaRio.Utils;
using Excel = Microsoft.Office.Interop.Excel;
using Report = Galmeria.Studio.Forms.DataGridObjects.Report;

namespace Galmeria.DocumentReport
{
    internal sealed class ExcelGenerator
    {
        /// <summary>
        /// First column letter used by MakeTable when it builds A1-style addresses.
        /// </summary>
        private const char StartChar = 'A';
        private Excel.ApplicationClass _app;
        private Excel._Worksheet _worksheet;
        private AcadTableData _tableData;
        /// <summary>
        /// Merge spans applied before rows are written; the record-list constructor leaves this
        /// null, and GenerateRows then skips merging.
        /// </summary>
        private readonly CellsKit _cellsKit;
        private Excel.Workbooks _workbooks;
        private Excel.Workbook _workbook;
        /// <summary>
        /// Multiplier applied to each column's Width to get Excel's ColumnWidth; it stays 0.85
        /// unless ScaleCoef sets another value.
        /// </summary>
        private double _scaleCoef = 0.85;

        public ExcelGenerator()
        {
        }

        /// <summary>
        /// Columns come from the report's ColumnInfoList, and each object in DataList becomes one
        /// line built from its GetObjectData strings.
        /// </summary>
        public ExcelGenerator(Type recordType, IList recordList)
        {
            var report = new Report();
            report.Initialize(recordType, recordList);
            var infoLisis = report.ColumnInfoList;
            _tableData = new AcadTableData();
            foreach (var column in infoLisis)
            {
                _tableData.AddColumn(column);
            }
            foreach (var o in report.DataList)
            {
                _tableData.Content.Add(CreateRecord(report.GetObjectData(o), o));
            }
        }

        public ExcelGenerator(AcadTableData tableData, CellsKit cellsKit)
        {
            _tableData = tableData;
            _cellsKit = cellsKit;
        }

        /// <summary>
        /// Exports with a header only when DataGridObjects.IsFv is true; otherwise it shows an
        /// information message and creates no workbook.
        /// </summary>
        public void GenerateDocument()
        {
            if (Studio.Forms.DataGridObjects.IsFv)
                GenerateDocument(true);
            else
                GalvaRio.Utils.MessageBox.Show(MessageStrs.BOX_MESSAGE, MessageStrs.BOX_TITLE, BvMessageBoxButton.OK, BvMessageBoxImage.Information);
        }
        /// <summary>
        /// Stops without writing anything if Excel cannot be started or no workbook is created.
        /// </summary>
        public void GenerateDocument(bool printHeader)
        {
            if (!MakeExcelApp())
                return;
            MakeTable();
            GenerateRows(printHeader);
        }

        public double ScaleCoef
        {
            set
            {
                _scaleCoef = value;
            }
        }

        /// <summary>
        /// Returns an empty list when no file is chosen, the file does not exist or Open fails;
        /// otherwise the finally block closes the workbook and quits Excel even if reading throws.
        /// </summary>
        public List<IRow> Read(string fileName)
        {
            Excel.Workbook workBook = null;
            AcadTableData tableData;
            try
            {
                workBook = GetWorkBook(fileName);
                if (workBook == null)
                    return new List<IRow>();
                tableData = ReadDataFromWorkBook(workBook);
            }
            finally
            {
                if (workBook != null)
                {
                    workBook.Close(Missing.Value, Missing.Value, Missing.Value);
                    _app.Quit();
                }
            }
            return ConvertToRowList(tableData);
        }

        /// <summary>
        /// Copies the field strings in order and, for objects implementing IRecordColor, stores the
        /// ARGB components of their RecordColor on the line.
        /// </summary>
        private static AcadTableLineData CreateRecord(string[] dataArr, object obj)
        {
            AcadTableLineData ret = new AcadTableLineData();
            for (int i = 0; i < dataArr.Length; i++)
            {
                ret.AddField(dataArr[i]);
            }
            if (obj is IRecordColor)
            {
                CwColor color = (obj as IRecordColor).RecordColor;
                ret.ColorA = color.A;
                ret.ColorR = color.R;
                ret.ColorG = color.G;
                ret.ColorB = color.B;
            }
            return ret;
        }

        /// <summary>
        /// Writes each record as one row through a single Value2 array assignment. Fields over 900
        /// characters or containing line breaks are left empty in that array and are written cell
        /// by cell afterwards by FillLongStrValues.
        /// </summary>
        private void GenerateRows(bool printHeader)
        {
            if (_cellsKit != null &&_cellsKit.CellsToMerge.Count != 0)
                DoColSpanAndRowSpan();
            try
            {
                // MakeTable puts the header in row 1, so with printHeader records start at row 2;
                // without it they start at row 1.
                int startRowIndex = 1;
                if (printHeader)
                    startRowIndex++;
                // Keyed by zero-based column index and cleared for each record.
                var longStrDic = new SortedDictionary<int, string>();
                for (int i = 0; i < _tableData.Content.Count; i++)
                {
                    AcadTableLineData record = _tableData.Content[i];
                    longStrDic.Clear();
                    object[] row = new object[_tableData.Columns.Count];
                    for (int j = 0; j < _tableData.Columns.Count; j++)
                    {
                        string field = record.Fields[j];
                        if (string.IsNullOrEmpty(field))
                            row[j] = "";
                        else if (field.Length > 900 || field.Contains("\n") || field.Contains("\r"))
                        {
                            row[j] = string.Empty;
                            longStrDic.Add(j, field);
                        }
                        else
                            row[j] = field;
                    }
                    // The range runs from column 1 to the record's field count on the current row,
                    // and the row array fills it left to right.
                    Excel.Range rnge = _worksheet.Range[_worksheet.Cells[startRowIndex, 1], _worksheet.Cells[startRowIndex, record.Fields.Count]];
                    rnge.Value2 = row;
                    // Black rows keep Excel's default font color; any other RowColor is converted
                    // to an OLE color for the whole row range.
                    if (record.RowColor != CwColors.Black)
                        rnge.Font.Color = ColorTranslator.ToOle(Color.FromArgb(record.RowColor.A, record.RowColor.R, record.RowColor.G, record.RowColor.B));
                    if (longStrDic.Count != 0)
                        FillLongStrValues(longStrDic, _worksheet, startRowIndex);
                    startRowIndex++;
                }
            }
            catch (Exception ex)
            {
                GalvaRio.Utils.MessageBox.Show(ex.Message, "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The key gives the top-left worksheet row and column and the spans give the block size;
        /// for example row 2, column 3 with RowSpan 2 and CollumnSpan 3 merges rows 2 to 3 and
        /// columns 3 to 5.
        /// </summary>
        private void DoColSpanAndRowSpan()
        {
            foreach (var pair in _cellsKit.CellsToMerge)
            {
                var lastRow = pair.Key.Row + pair.Value.RowSpan - 1;
                var lastColoumn = pair.Key.Column + pair.Value.CollumnSpan - 1;
                var rng = _worksheet.Range[_worksheet.Cells[pair.Key.Row, pair.Key.Column],
                                          _worksheet.Cells[lastRow, lastColoumn]];
                rng.MergeCells = true;
            }
        }

        private static void FillLongStrValues(SortedDictionary<int, string> longStrDic, Excel._Worksheet sheet, int row)
        {
            foreach (KeyValuePair<int, string> pair in longStrDic)
            {
                // Turns the zero-based key into the 1-based worksheet column, so key 0 is written
                // to column 1.
                int j = pair.Key + 1;
                Excel.Range rng = sheet.Range[sheet.Cells[row, j], sheet.Cells[row, j]];
                // Replaces the "@" text format set by SetColunmStyle before the long value is
                // written.
                rng.NumberFormat = "";
                rng.Value2 = pair.Value;
            }
        }

        /// <summary>
        /// Unrecognized alignment values fall back to left alignment.
        /// </summary>
        private static Excel.XlHAlign GetAlign(AcadTableAligment align)
        {
            switch (align)
            {
                case AcadTableAligment.LEFT_ALIGMENT:
                    return Excel.XlHAlign.xlHAlignLeft;
                case AcadTableAligment.CENTER_ALIGMENT:
                    return Excel.XlHAlign.xlHAlignCenter;
                case AcadTableAligment.RIGHT_ALIGMENT:
                    return Excel.XlHAlign.xlHAlignRight;
                default:
                    return Excel.XlHAlign.xlHAlignLeft;
            }
        }

        /// <summary>
        /// Returns false after a message box when the Excel COM server cannot be created, and false
        /// when no workbook results.
        /// </summary>
        private bool MakeExcelApp()
        {
            try
            {
                _app = new Excel.ApplicationClass();
            }
            catch (COMException ex)
            {
                GalvaRio.Utils.MessageBox.Show("Невозможно запустить MS Excel, возможно приложение не установлено\n" + ex.Message,
                    "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                return false;
            }
            _app.Visible = true;
            _workbooks = _app.Workbooks;
            try
            {
                _workbook = _workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
            }
            catch
            {
                // If the typed Add call throws, Add is invoked again through late binding, with no
                // arguments and the en-US culture.
                var enCul = new System.Globalization.CultureInfo("en-US");
                _workbook = _workbooks.GetType().InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod, null, _workbooks, new object[] { }, enCul) as Excel.Workbook;
            }
            if (_workbook == null)
                return false;
            Excel.Sheets workSheets = _workbook.Worksheets;
            // Excel sheet collections are 1-based, so index 1 is the first sheet of the new
            // workbook.
            _worksheet = (Excel._Worksheet)workSheets[1];
            return true;
        }

        /// <summary>
        /// Writes the header in row 1 with one Excel column per table column, building each address
        /// from the prefix and the letter.
        /// </summary>
        private void MakeTable()
        {
            var index = StartChar;
            string secondIndex ="";
            foreach (var column in _tableData.Columns)
            {
                Excel.Range rnge = _worksheet.Range[secondIndex+index+"1"];
                rnge.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                // For example a Width of 20 with the default coefficient 0.85 gives a column width
                // of 17.
                rnge.ColumnWidth = column.Width * _scaleCoef;
                rnge.Value2 = column.Name;
                rnge.Font.Color = ColorTranslator.ToOle(Color.FromArgb(column.FontColor.A, column.FontColor.R,
                                                                       column.FontColor.G, column.FontColor.B));
                // The prefix and letter are passed together, so columns past Z get their own
                // style.
                SetColunmStyle(column, secondIndex + index, _tableData.Content.Count);
                // After Z the prefix becomes A and the letter restarts at A, so the 27th column is
                // addressed as AA.
                if (index == 'Z')
                {
                    secondIndex = "A";
                    index = 'A';
                }
                else
                    index++;
            }
        }

        /// <summary>
        /// Styles only the data cells below the header, rows 2 to rowCount + 1; column "C" with 5
        /// records gives C2:C6, and no records means no styling. The "@" format marks the cells as
        /// text, so values written afterwards are not turned into numbers or dates.
        /// </summary>
        private void SetColunmStyle(AcadTableColumn column, string columnIndex, int rowCount)
        {
            if (rowCount == 0)
                return;
            string indexStart = columnIndex + "2";
            string indexEnd = columnIndex + (rowCount + 1).ToString();
            _worksheet.Range[indexStart, indexEnd].HorizontalAlignment = GetAlign(column.Aligment);
            _worksheet.Range[indexStart, indexEnd].NumberFormat = "@";
        }

        /// <summary>
        /// With no file name, an .xls dialog asks for one, and null is returned on cancel or when
        /// the file does not exist. The new Excel instance is stored in _app and is quit here if
        /// Open throws, so Read only has to quit it when a workbook comes back.
        /// </summary>
        private Excel.Workbook GetWorkBook(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                var openFileDialog = new OpenFileDialog { Filter = "Excel files (*.xls)|*.xls" };
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return null;
                fileName = openFileDialog.FileName;
            }
            if (!File.Exists(fileName))
                return null;
            _app = new Excel.ApplicationClass();
            Excel.Workbook ret = null;
            try
            {
                ret = _app.Workbooks.Open(fileName, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                                 Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                                 Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            }
            catch
            {
                _app.Quit();
            }
            return ret;
        }

        /// <summary>
        /// Reads only the first worksheet, in 1-based order, whose used range has more than one row
        /// or column, then stops.
        /// </summary>
        private static AcadTableData ReadDataFromWorkBook(Excel._Workbook workBook)
        {
            AcadTableData ret = new AcadTableData();
            Excel.Sheets sheets = workBook.Worksheets;
            for (int i = 0; i < sheets.Count; i++)
            {
                Excel._Worksheet sheet = (Excel._Worksheet)sheets[i + 1];
                Excel.Range rnge = sheet.UsedRange;
                if (rnge.Rows.Columns.Count > 1 || rnge.Rows.Count > 1)
                {
                    int columnCount = rnge.Columns.Count;
                    int rowCount = rnge.Rows.Count;
                    // ReadHeader can lower columnCount to the number of consecutive non-empty
                    // header cells, which then limits how many fields each data line takes.
                    ReadHeader(ret, sheet, ref columnCount);
                    ReadDataFromRange(ret, rnge, columnCount, rowCount);
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Value2 of a multi-cell range is a 1-based two-dimensional array, hence the +1 offsets.
        /// Reading stops at the first row whose cells within columnCount are all empty. When the
        /// used range starts at row 1, the header row also becomes the first content line.
        /// </summary>
        private static void ReadDataFromRange(AcadTableData tableData, Excel.Range range, int columnCount, int rowCount)
        {
            object[,] vals = range.Value2 as object[,];
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                var record = new AcadTableLineData();
                bool any = false;
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    string val = "";
                    if (vals[rowIndex + 1, columnIndex + 1] != null)
                        val = vals[rowIndex + 1, columnIndex + 1].ToString();
                    if (val == null)
                        val = "";
                    if (!string.IsNullOrEmpty(val))
                        any = true;
                    record.AddField(val);
                }
                if (!any)
                    break;
                tableData.Content.Add(record);
            }
        }

        /// <summary>
        /// Adds a column for each row-1 cell from left to right and stops at the first null or
        /// empty cell; columnCount becomes the number added, so headers in A1:C1 with D1 empty give
        /// 3.
        /// </summary>
        private static void ReadHeader(AcadTableData tableData, Excel._Worksheet sheet, ref int columnCount)
        {
            int j = 0;
            for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
            {
                Excel.Range rng = sheet.Range[sheet.Cells[1, columnIndex + 1], sheet.Cells[1, columnIndex + 1]];
                object obj = rng.Value;
                if (obj == null)
                    break;
                string val = obj.ToString();
                if (string.IsNullOrEmpty(val))
                    break;
                tableData.AddColumn(val);
                j++;
            }
            columnCount = j;
        }

        /// <summary>
        /// Each line's fields become the Cells of one Row in order; a null table gives an empty
        /// list.
        /// </summary>
        private static List<IRow> ConvertToRowList(AcadTableData tableData)
        {
            var tableRows = new List<IRow>();
            if (tableData == null)
                return tableRows;
            foreach (var lineData in tableData.Content)
            {
                var row = new Row();
                foreach (var field in lineData.Fields)
                    row.Cells.Add(new Cell(field));
                tableRows.Add(row);
            }
            return tableRows;
        }
    }
}
