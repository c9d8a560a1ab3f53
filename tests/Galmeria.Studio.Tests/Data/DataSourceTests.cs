/*
 * Checks the Studio's data layer on the tables this assembly declares: TestCable becomes a table
 * through its DataType and DataFieldPrimitive attributes. TestCatalog starts the Studio shell so
 * that AddIn.DataModel exists, names the assembly the model builds sources from, and hands out
 * unused .sdf paths. Each test creates a DataSource on such a file, writes or imports rows, closes
 * it, and reopens the file to see what was kept. CeCatalogTests works one level below and alters a
 * table directly through CeCatalog on a bare SQL CE file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using Galmeria.Data;
using Galmeria.Utils;

// This test assembly is also a data assembly: its [DataType] classes are the tables of the test database.
[assembly: DataAssembly(Name = "StudioTestsCatalog", Text = "Каталог тестов")]

namespace Galmeria.Studio.Tests.Data
{
    /// <summary>
    /// Each DataFieldPrimitive property becomes a column. Mark is the Main field, and the first
    /// test reads it back as the Text of the row's DataObject. DbId comes from IDbIdProvider and
    /// has no field attribute.
    /// </summary>
    [DataType(Name = "TestCable", Text = "Кабели")]
    public class TestCable : IDbIdProvider
    {
        public int DbId { get; set; }

        [DataFieldPrimitive(Text = "Марка", Main = true)]
        public string Mark { get; set; }

        [DataFieldPrimitive(Text = "Сечение")]
        public double Section { get; set; }

        [DataFieldPrimitive(Text = "Число жил")]
        public int Cores { get; set; }

        [DataFieldPrimitive(Text = "Экран")]
        public bool Shielded { get; set; }
    }

    /// <summary>
    /// The data model of this assembly: the Studio's data add-in builds it on the Studio's start, from the assemblies its
    /// plug-in system reflects (this one is the Studio's add-in).
    /// </summary>
    public static class TestCatalog
    {
        public static Assembly Assembly
        {
            get { return typeof(TestCable).Assembly; }
        }

        /// <summary>
        /// The action is empty: only the shell's start matters, since that is where
        /// AddIn.DataModel, which each test here reads next, gets built.
        /// </summary>
        public static void Register()
        {
            Shell.StudioShell.Run(studio => { });
        }

        /// <summary>
        /// Only a path is made. The file does not exist until Create or SqlCeEngine.CreateDatabase
        /// writes it, and each caller deletes it in its finally.
        /// </summary>
        public static string NewFile()
        {
            return Path.Combine(Path.GetTempPath(), "galmeria-" + Guid.NewGuid().ToString("N") + ".sdf");
        }
    }

    public class DataSourceTests
    {
        [Fact]
        public void A_database_made_from_the_DataType_tables_keeps_the_rows_written_through_DataSource()
        {
            TestCatalog.Register();
            var path = TestCatalog.NewFile();
            try
            {
                var dataSource = AddIn.DataModel.CreateDataSource(TestCatalog.Assembly);
                dataSource.Create(path);
                var cables = dataSource.DataTypedSources[typeof(TestCable)];
                var row = cables.AddNewDataObject();
                // SaveObject writes the cable's field values into the row that AddNewDataObject
                // returned, found by its Id. After AcceptChanges and Close, the typed source holds
                // no DataObjects until the file is opened again.
                dataSource.SaveObject(new TestCable { Mark = "ВВГнг 3х2,5", Section = 2.5, Cores = 3, Shielded = true }, row.Id);
                dataSource.AcceptChanges();
                dataSource.Close();
                Assert.Empty(dataSource.DataTypedSources[typeof(TestCable)].DataObjects);

                // Read back from the file, through the source reopened and through a new one.
                dataSource.Open(path, false);
                var reopened = AddIn.DataModel.CreateDataSource(TestCatalog.Assembly);
                reopened.Open(path, false);
                // The same instance reopened and a brand-new one must both read the same single
                // cable, which shows the values come from the file and not from state left in the
                // first object.
                foreach (var source in new[] { dataSource, reopened })
                {
                    var read = source.LoadTypedSource<TestCable>().Single();
                    Assert.Equal("ВВГнг 3х2,5", read.Mark);
                    Assert.Equal(2.5, read.Section);
                    Assert.Equal(3, read.Cores);
                    Assert.True(read.Shielded);
                    Assert.Equal("ВВГнг 3х2,5", source.DataTypedSources[typeof(TestCable)].DataObjects.Single().Text);
                    source.Close();
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static Row NewRow(params string[] values)
        {
            var row = new Row();
            foreach (var value in values)
                row.Cells.Add(new Cell(value));
            return row;
        }

        [Fact]
        public void An_imported_row_with_a_bad_value_is_refused_with_the_importers_message()
        {
            TestCatalog.Register();
            var path = TestCatalog.NewFile();
            try
            {
                var dataSource = AddIn.DataModel.CreateDataSource(TestCatalog.Assembly);
                dataSource.Create(path);
                // The first row holds field names and the second their captions, so data starts at
                // the third. The bad entry is at list index 3, with Cores at cell index 2, and the
                // expected message names row 3 and column 2.
                var rows = new List<IRow>
                {
                    NewRow("Mark", "Section", "Cores", "Shielded"),
                    NewRow("Марка", "Сечение", "Число жил", "Экран"),
                    NewRow("КВВГ 4х1", "1", "4", "Да"),
                    NewRow("ПВС 2х1", "1", "много", "Нет"),
                };

                // Run as a batch: no progress window (WPF).
                CwPlatform.Silent = true;
                ImportExportLog log;
                try
                {
                    log = (ImportExportLog)dataSource.DataTypedSources[typeof(TestCable)].ImportFromExcelRows(rows);
                }
                finally
                {
                    CwPlatform.Silent = false;
                }
                dataSource.Close();

                // Exactly one entry is an error, and the reopened file holds exactly one cable,
                // the valid row: the row with the bad value is refused while the other is still
                // imported.
                var error = log.Entries.Single(e => e.ErrorCode == ImportExportErrorCode.Error);
                Assert.Equal("ПВС 2х1", error.ObjectName);
                Assert.Equal("Поле 'Число жил': Не верный формат данных (значение: 'много')[Строка: 3. Столбец: 2]", error.Message);
                var reopened = AddIn.DataModel.CreateDataSource(TestCatalog.Assembly);
                reopened.Open(path, false);
                var kept = reopened.LoadTypedSource<TestCable>().Single();
                Assert.Equal("КВВГ 4х1", kept.Mark);
                Assert.Equal(4, kept.Cores);
                reopened.Close();
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void A_malformed_list_of_databases_fails_the_open_instead_of_loading_nothing()
        {
            Shell.StudioShell.Run(studio =>
            {
                // CreateDirectory returns the folder whether or not it already existed; the config
                // written there is XML cut off inside an attribute.
                string config = Path.Combine(Directory.CreateDirectory(studio.Directories.LocalUserSettings).FullName, "DataBase.config");
                File.WriteAllText(config, "<DataBase Name=");
                try
                {
                    // ThrowsAny also accepts types derived from XmlException. The finally removes
                    // the file so that later opens in this process do not meet the broken list.
                    Assert.ThrowsAny<System.Xml.XmlException>(() => DataModelCreator.CreateDataBase(AddIn.DataModel).Open());
                }
                finally
                {
                    File.Delete(config);
                }
            });
        }
    }

    public class CeCatalogTests
    {
        [Fact]
        public void CeCatalog_creates_and_alters_a_table_through_the_SQL_CE_replacement()
        {
            var path = TestCatalog.NewFile();
            try
            {
                var connectionString = "Data Source=" + path;
                using (var engine = new SqlCeEngine(connectionString))
                    engine.CreateDatabase();
                using (var connection = new SqlCeConnection(connectionString))
                {
                    connection.Open();
                    var catalog = new CeCatalog();
                    catalog.Create(connection);
                    Assert.Empty(catalog.Tables);

                    var table = new CeTable { Name = "Wire" };
                    // id is an autoincrement primary key and Mark has a default; Section is added
                    // only after the table exists, with a default of its own.
                    table.Columns.Add(new CeColumn { Name = "id", Type = SqlDbType.Int, Autoincrement = true, PrimaryKey = true });
                    table.Columns.Add(new CeColumn { Name = "Mark", Type = SqlDbType.NVarChar, Default = "ПВ1" });
                    catalog.AppendTable(table, connection);
                    table.AppendColumn(new CeColumn { Name = "Section", Type = SqlDbType.Float, Default = 1.5 }, connection);
                    // Only Mark is given, so id takes its first autoincrement value, 1, and
                    // Section its default, 1.5. Removing Mark afterwards leaves id and Section, in
                    // that order, on the one row.
                    using (var insert = new SqlCeCommand("INSERT INTO [Wire] ([Mark]) VALUES (@mark)", connection))
                    {
                        insert.Parameters.Add(new SqlCeParameter("@mark", "ПВ3"));
                        insert.ExecuteNonQuery();
                    }
                    table.RemoveColumn("Mark", connection);

                    var reread = new CeCatalog();
                    reread.Create(connection);
                    var wire = reread.Tables.Single();
                    Assert.Equal("Wire", wire.Name);
                    Assert.Equal(new[] { "id:Int", "Section:Float" }, wire.Columns.Select(c => c.Name + ":" + c.Type).ToArray());
                    using (var select = new SqlCeCommand("SELECT [id], [Section] FROM [Wire]", connection))
                    using (var reader = select.ExecuteReader())
                    {
                        Assert.True(reader.Read());
                        Assert.Equal(1, reader[0]);
                        Assert.Equal(1.5, reader[1]);
                        Assert.False(reader.Read());
                    }
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
