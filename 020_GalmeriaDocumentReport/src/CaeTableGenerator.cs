using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.Studio;
using Galmeria.Studio.DocCore;
using Galmeria.Utils;

namespace Galmeria.DocumentReport
{
    /// <summary>
    /// Writes a report document's table, or a list of rows, to the spreadsheet program that <see cref="Mode"/> chooses
    /// (MS Excel, or OpenOffice Calc through <see cref="OoBridge"/>), and reads the rows of an Excel file back. The
    /// database editor's export and import reach it as <see cref="IExcelGenerator"/>.
    /// </summary>
    public class CaeTableGenerator : IExcelGenerator
    {
        private readonly DocReport _report;

        public CaeTableGenerator()
        {
        }

        public CaeTableGenerator(DocReport report)
        {
            _report = report;
        }

        /// <summary>
        /// Static, so the chosen spreadsheet program applies to every instance in the process.
        /// </summary>
        public static TableMode Mode { get; set; }

        /// <summary>
        /// The report's visible columns (their text and width) as the header, its records as the rows.
        /// </summary>
        public void GenerateDocument()
        {
            var tableData = new AcadTableData();
            foreach (PatternDocumentColumnItem column in _report.Pattern.Document.GetChildren<PatternDocumentColumnItem>())
            {
                if (column.Visible)
                    tableData.AddColumn(column.Text, column.Width);
            }
            foreach (Row row in _report.GetRows())
                tableData.Content.Add(ToLine(row));
            Generate(tableData, null);
        }

        /// <summary>
        /// The first row is the sheet's header, the others follow it; cells spanning several rows or columns are merged.
        /// </summary>
        public void Write(List<IRow> rows)
        {
            if (rows.Count == 0)
                return;
            var tableData = new AcadTableData();
            foreach (ICell cell in rows[0].Cells)
                tableData.AddColumn(cell.Value);
            for (int i = 1; i < rows.Count; i++)
                tableData.Content.Add(ToLine(rows[i]));
            Generate(tableData, new CellsKit(rows, 1));
        }

        /// <summary>
        /// The rows of the first sheet that holds data, its header row first; an empty list when the file cannot be read.
        /// </summary>
        public List<IRow> Read(string fileName)
        {
            return new ExcelGenerator().Read(fileName);
        }

        private static void Generate(AcadTableData tableData, CellsKit cellsKit)
        {
            if (Mode == TableMode.MS_EXCEL)
                new ExcelGenerator(tableData, cellsKit).GenerateDocument();
            else if (Mode == TableMode.OO_CALC)
                OoBridge.ToOoCalc(tableData);
        }

        private static AcadTableLineData ToLine(IRow row)
        {
            var line = new AcadTableLineData();
            foreach (ICell cell in row.Cells)
                line.AddField(cell.Value);
            return line;
        }
    }
}
