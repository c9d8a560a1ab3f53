/*
 * Exercises the report writers against the Office interop types. ExcelGenerator writes typed
 * records under their ColumnInfo headers and widths to a visible sheet, CaeTableGenerator reads
 * the saved workbook back as rows, and spanning cells become merged areas. A subclass of
 * MSWordReportGenerator opens a template, fills its first table through the base's non-public
 * AddRow and MergeCells, and updates the stamp fields. A last test clicks the data objects' Excel
 * export without the host's licence and expects a message instead of a sheet.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Galmeria.DocumentReport;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tests.Cad;
using Galmeria.Studio.Tests.Data;
using Galmeria.Studio.Tests.Shell;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace Galmeria.Studio.Tests.Reports
{
    /// <summary>A report's record, its columns named by [ColumnInfo] as the report documents name theirs.</summary>
    public class EquipmentRecord
    {
        /// <summary>
        /// ColumnNumber fixes the column order and Width sets the sheet column width, which is
        /// scaled by 0.85 as the first test checks.
        /// </summary>
        [ColumnInfo(Name = "Обозначение", Width = 40, ColumnNumber = 1)]
        public string Mark { get; set; }

        [ColumnInfo(Name = "Кол.", Width = 10, ColumnNumber = 2)]
        public int Count { get; set; }
    }

    /// <summary>
    /// The Word writer past its licence gate: the document is opened as PrepareDocument opens it once the gate lets it
    /// through, then the generator's own row, merge and custom-field steps fill it.
    /// </summary>
    public class WordReportPastTheGate : MSWordReportGenerator
    {
        /// <summary>
        /// Sets the base's app and document fields as the generator's own preparation would, adding
        /// a visible document from the template; missing fills the unused optional arguments.
        /// </summary>
        public Word.Document Open(string templatePath)
        {
            app = new Word.ApplicationClass();
            object template = templatePath, visible = true;
            document = app.Documents.Add(ref template, ref missing, ref missing, ref visible);
            return document;
        }

        /// <summary>
        /// Order matters: the first table is taken before rows are added, MergeCells then acts on
        /// the spans of the added rows, and custom fields are set last.
        /// </summary>
        public void Fill(IList<Row> rows, ICustomFieldValuesSource source)
        {
            GetFirstTable();
            // AddRow and MergeCells are non-public instance methods of the base, so they are
            // called through reflection; each call passes a row's Cells as the single argument.
            MethodInfo addRow = typeof(MSWordReportGenerator).GetMethod("AddRow", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Row row in rows)
                addRow.Invoke(this, new object[] { row.Cells });
            typeof(MSWordReportGenerator).GetMethod("MergeCells", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            SetCustomFieldValues(source);
        }
    }

    public class StampValues : ICustomFieldValuesSource
    {
        public IDictionary<string, string> GetCustomFieldValues()
        {
            // The second key has no matching property in the template, yet filling still
            // completes, so an unmatched key does not stop the stamp update.
            return new Dictionary<string, string> { { "Объект", "Корпус 1" }, { "Нет в шаблоне", "x" } };
        }
    }

    public class ReportWriterTests
    {
        [Fact]
        public void Records_go_to_an_Excel_sheet_under_their_headers_and_read_back_as_rows()
        {
            var records = new List<EquipmentRecord>
            {
                new EquipmentRecord { Mark = "ЩР-1", Count = 2 },
                new EquipmentRecord { Mark = "Кабель\nВВГ 3x2,5", Count = 40 }
            };
            // What the export runs once the licence gate lets it through.
            new ExcelGenerator(typeof(EquipmentRecord), records).GenerateDocument(true);

            // The last Excel instance to start is the one the generator has just opened.
            Excel.ApplicationClass excel = Excel.ApplicationClass.Running.Last();
            Assert.True(excel.Visible);
            Excel.Workbook book = excel.Workbooks[1];
            var sheet = (Excel.Worksheet)book.Worksheets[1];
            Assert.Equal("Обозначение", sheet.Range["A1"].Value2);
            // The width of 40 from ColumnInfo is written as 40 * 0.85 = 34.
            Assert.Equal(40 * 0.85, (double)sheet.Range["A1"].ColumnWidth, 6);
            Assert.Equal("ЩР-1", sheet.Range["A2"].Value2);
            // Plain cells get the text format "@", so a number such as Count is kept as it was
            // written.
            Assert.Equal("@", sheet.Range["B2"].NumberFormat);
            // A text with a line break is written into its cell on its own, with the text format taken off.
            Assert.Equal("Кабель\nВВГ 3x2,5", sheet.Range["A3"].Value2);
            Assert.Equal("", sheet.Range["A3"].NumberFormat);

            string file = Path.GetTempFileName();
            try
            {
                book.SaveAs(file);
                excel.Quit();
                // Reading back gives the header as row 0, then one row per record, with Count as
                // text and the line break kept: 3 rows in all.
                List<IRow> rows = new CaeTableGenerator().Read(file);
                Assert.Equal(new[] { "Обозначение", "Кол." }, rows[0].Columns);
                Assert.Equal(new[] { "ЩР-1", "2" }, rows[1].Columns);
                Assert.Equal(new[] { "Кабель\nВВГ 3x2,5", "40" }, rows[2].Columns);
                Assert.Equal(3, rows.Count);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Spanning_cells_are_merged_on_the_sheet_where_their_rows_land()
        {
            var header = new Row();
            header.Cells.Add(new Cell("Позиция"));
            header.Cells.Add(new Cell("Наименование"));
            header.Cells.Add(new Cell("Кол."));
            var group = new Row();
            // A span of 3 covers the two empty cells after it, which stay in the row so that it
            // still has three columns.
            group.Cells.Add(new Cell("Щиты") { CollumnSpan = 3 });
            group.Cells.Add(new Cell(""));
            group.Cells.Add(new Cell(""));
            var rows = new List<IRow> { header, group };
            // The table data gets the header texts as its columns and one content line built from
            // the group row's values.
            var tableData = new AcadTableData();
            foreach (ICell cell in header.Cells)
                tableData.AddColumn(cell.Value);
            var line = new AcadTableLineData();
            group.Columns.ForEach(line.AddField);
            tableData.Content.Add(line);

            // Exactly one merged area is expected, and it comes from the group row's span of 3.
            new ExcelGenerator(tableData, new CellsKit(rows, 1)).GenerateDocument(true);

            Excel.ApplicationClass excel = Excel.ApplicationClass.Running.Last();
            var sheet = (Excel.Worksheet)excel.Workbooks[1].Worksheets[1];
            Assert.Equal(new[] { 2, 1, 2, 3 }, Assert.Single(sheet.MergedAreas));
            excel.Quit();
        }

        [Fact]
        public void Rows_fill_the_Word_templates_table_merge_their_spans_and_the_stamp_fields_update()
        {
            string template = Path.GetTempFileName();
            // The lines describe a table of 2 rows and 3 columns with header cells in row 1, a
            // custom property Объект with an empty value, and a page header holding a DOCPROPERTY
            // field for that property.
            File.WriteAllLines(template, new[]
            {
                "table\t2\t3", "cell\t1\t1\tПоз.", "cell\t1\t2\tНаименование", "cell\t1\t3\tКол.",
                "property\tОбъект\t", "header\tDOCPROPERTY Объект"
            });
            var first = new Row(3);
            first.Cells[0].Value = "Щиты";
            ((Cell)first.Cells[0]).CollumnSpan = 2;
            var second = new Row(3);
            second.Cells[0].Value = "1";
            second.Cells[1].Value = "ЩР-1";
            second.Cells[2].Value = "2";
            var report = new WordReportPastTheGate();
            try
            {
                Word.Document document = report.Open(template);
                report.Fill(new List<Row> { first, second }, new StampValues());

                Word.Table table = document.Tables[1];
                // Each row fills the table's last row and leaves a new empty one under it.
                Assert.Equal(4, table.Rows.Count);
                Assert.Equal("Щиты", table.Cell(2, 1).Range.Text);
                Assert.Equal(2, table.Cell(2, 1).ColumnSpan);
                // Cell (2, 2) was absorbed by the two-column span, so asking for it throws.
                Assert.Throws<System.Runtime.InteropServices.COMException>(() => table.Cell(2, 2));
                Assert.Equal(new[] { "1", "ЩР-1", "2" }, new[] { 1, 2, 3 }.Select(c => table.Cell(3, c).Range.Text));
                Word.HeaderFooter header = document.Sections.Cast<Word.Section>().First().Headers.Cast<Word.HeaderFooter>().First();
                // The header field now shows "Корпус 1", the value StampValues gave for Объект.
                Assert.Equal("Корпус 1", header.Range.Fields[1].Result.Text);
            }
            finally
            {
                // The Word application is released even when an assertion fails, and before the
                // template file is removed.
                report.ReleaseApplication();
                File.Delete(template);
            }
        }
    }
    /// <summary>
    /// Runs inside the CAD shell, whose host grants no licence, so the export stops at its
    /// registration check.
    /// </summary>
    public class ExportLicenceTests
    {
        [Fact]
        public void The_data_objects_Excel_export_from_its_menu_shows_the_registration_message_without_the_hosts_licence()
        {
            CadShell.Run(studio =>
            {
                // The plug-in's start set the spreadsheet writer (CaeModule) and the grid's licence (the CAD host's
                // answer through ArxService); the CAD stand-in grants none.
                Assert.IsType<CaeTableGenerator>(Galmeria.Data.AddIn.ExcelGenerator);
                // Other tests reset the grid's licence; the plug-in's ArxService is what its start put there.
                DataGridObjects.Lcm = Galmeria.Acad.ToolwareModule.ArxService;
                Assert.False(DataGridObjects.IsFv);

                string path = TestCatalog.NewFile();
                var dataSource = Galmeria.Data.AddIn.DataModel.CreateDataSource(TestCatalog.Assembly);
                try
                {
                    dataSource.Create(path);
                    var cables = dataSource.DataTypedSources[typeof(TestCable)];
                    var row = cables.AddNewDataObject();
                    dataSource.SaveObject(new TestCable { Mark = "ВВГнг 3х2,5", Section = 2.5, Cores = 3 }, row.Id);
                    var cable = (IItem)cables.DataObjects.Single();
                    // Counts are taken just before the click, so the checks measure only what the
                    // export adds.
                    int running = Excel.ApplicationClass.Running.Count;
                    int messages = StudioShell.Messages.Texts.Count;

                    ContextMenuCommandItem export = cable.GetMenuItems(false).Single(i => i.Text == "Экспортировать в MS Excel");
                    // Runs the menu item's handler as a click made with the one cable selected.
                    export.ClickDelegate(new MenuItemClickEventArgs(new List<IItem> { cable }, null));

                    Assert.Equal(messages + 1, StudioShell.Messages.Texts.Count);
                    Assert.Equal(MessageStrs.BOX_MESSAGE, StudioShell.Messages.Texts.Last());
                    // No new Excel instance was started: the export ended at the message.
                    Assert.Equal(running, Excel.ApplicationClass.Running.Count);
                }
                finally
                {
                    dataSource.Close();
                    File.Delete(path);
                }
            });
        }
    }
}
