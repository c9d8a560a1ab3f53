/*
 * Drives the DataBaseConverter program from the test process: its non-public Main runs by
 * reflection with console output captured, and its ConvertTable and CopyData steps are called
 * directly on a fresh SQL CE file. ConvertTable takes an ADOX table description and a CeCatalog
 * read from an open connection, and adds the name of each table it writes to a list. CopyData then
 * fills one named table from a DataSet, and the file is read back with plain SQL CE commands to
 * check the values and column defaults that arrived.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using Galmeria.Data;

namespace Galmeria.Studio.Tests.Converter
{
    public class DataBaseConverterTests
    {
        /// <summary>
        /// Main is found with NonPublic | Static because it is not public, and args goes in as the
        /// only element of the parameter array, since Main takes one string[] parameter.
        /// Console.Out is put back in the finally even when Invoke throws; without that, every
        /// later console write in this process would go to the writer.
        /// </summary>
        private static string RunMain(params string[] args)
        {
            var main = typeof(global::DataBaseConverter.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var output = Console.Out;
            var text = new StringWriter();
            Console.SetOut(text);
            try
            {
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(output);
            }
            return text.ToString();
        }

        [Fact]
        public void The_converter_given_no_file_or_a_missing_file_says_so()
        {
            Assert.Contains("no .mdb file given", RunMain());

            // A fresh GUID name in the temp folder is a file that does not exist; the last
            // assertion checks that the failing converter also left no .sdf of the same name
            // beside it.
            var mdb = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mdb");
            var output = RunMain(mdb);
            Assert.Contains("File not found: " + mdb, output);
            Assert.False(File.Exists(Path.ChangeExtension(mdb, "sdf")));
        }

        /// <summary>
        /// Builds one ADOX column for ConvertTable, with its default and nullability carried as the
        /// column's Default and Nullable properties.
        /// </summary>
        private static ADOX.Column AdoxColumn(string name, ADOX.DataTypeEnum type, object defaultValue, bool nullable)
        {
            var column = new ADOX.Column { Name = name, Type = type };
            column.Properties.Append("Default", defaultValue);
            column.Properties.Append("Nullable", nullable);
            return column;
        }

        [Fact]
        public void The_schema_and_data_copy_writes_a_handed_table_into_a_new_sdf()
        {
            var sdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
            var connectionString = string.Format("Data Source='{0}'", sdf);
            try
            {
                // CreateDatabase writes the empty .sdf that the connection then opens, and
                // CeCatalog.Create reads the tables the file already has, which are none at this
                // point.
                using (var engine = new SqlCeEngine(connectionString))
                    engine.CreateDatabase();
                using (var connection = new SqlCeConnection(connectionString))
                {
                    connection.Open();
                    var catalog = new CeCatalog();
                    catalog.Create(connection);

                    var source = new ADOX.Table { Name = "Wire" };
                    source.Columns.Append(AdoxColumn("id", ADOX.DataTypeEnum.adInteger, null, false));
                    source.Columns.Append(AdoxColumn("Mark", ADOX.DataTypeEnum.adVarWChar, null, true));
                    source.Columns.Append(AdoxColumn("Section", ADOX.DataTypeEnum.adDouble, null, true));
                    // The Shielded default is the text True; the insert at the end leaves Shielded
                    // out and expects true back, so the default must reach the .sdf as a column
                    // default.
                    source.Columns.Append(AdoxColumn("Shielded", ADOX.DataTypeEnum.adBoolean, "True", false));
                    // Small integer, currency and date columns take the types their values have in an .sdf.
                    source.Columns.Append(AdoxColumn("Count", ADOX.DataTypeEnum.adSmallInt, null, true));
                    source.Columns.Append(AdoxColumn("Cost", ADOX.DataTypeEnum.adCurrency, null, true));
                    source.Columns.Append(AdoxColumn("Made", ADOX.DataTypeEnum.adDate, null, true));
                    // MSysObjects is handed to ConvertTable too, but the list ends with Wire alone
                    // and the reread catalog holds a single table, so no table of that name is
                    // written.
                    var system = new ADOX.Table { Name = "MSysObjects" };
                    system.Columns.Append(AdoxColumn("Name", ADOX.DataTypeEnum.adVarWChar, null, true));

                    var tables = new List<string>();
                    global::DataBaseConverter.Program.ConvertTable(catalog, source, connection, tables);
                    global::DataBaseConverter.Program.ConvertTable(catalog, system, connection, tables);
                    Assert.Equal(new[] { "Wire" }, tables);

                    // The rows as the source adapter hands them: still Added.
                    var rows = new DataSet();
                    var wire = rows.Tables.Add("Wire");
                    wire.Columns.Add("id", typeof(int));
                    wire.Columns.Add("Mark", typeof(string));
                    wire.Columns.Add("Section", typeof(double));
                    wire.Columns.Add("Shielded", typeof(bool));
                    wire.Columns.Add("Count", typeof(short));
                    wire.Columns.Add("Cost", typeof(decimal));
                    wire.Columns.Add("Made", typeof(DateTime));
                    wire.Rows.Add(7, "ПВ1", 1.5, true, (short)3, 12.5m, new DateTime(2020, 1, 2));
                    wire.Rows.Add(9, "ПВ3", 2.5, false, null, null, null);
                    // The second row's nulls in Count, Cost and Made must not stop the copy,
                    // because the read below expects both rows, ordered by id.
                    global::DataBaseConverter.Program.CopyData(connection, rows, new DataSet(), "Wire");

                    var reread = new CeCatalog();
                    reread.Create(connection);
                    Assert.Equal("Wire", Assert.Single(reread.Tables).Name);
                    using (var select = new SqlCeCommand("SELECT [id], [Mark], [Section], [Count], [Cost], [Made] FROM [Wire] ORDER BY [id]", connection))
                    using (var reader = select.ExecuteReader())
                    {
                        Assert.True(reader.Read());
                        Assert.Equal(7, Convert.ToInt32(reader[0]));
                        Assert.Equal("ПВ1", reader[1]);
                        Assert.Equal(1.5, Convert.ToDouble(reader[2]));
                        Assert.Equal(3, Convert.ToInt32(reader[3]));
                        Assert.Equal(12.5, Convert.ToDouble(reader[4]));
                        Assert.Equal(new DateTime(2020, 1, 2), Convert.ToDateTime(reader[5]));
                        Assert.True(reader.Read());
                        Assert.Equal(9, Convert.ToInt32(reader[0]));
                        Assert.False(reader.Read());
                    }
                    using (var insert = new SqlCeCommand("INSERT INTO [Wire] ([id], [Mark]) VALUES (11, 'ПВ5')", connection))
                        insert.ExecuteNonQuery();
                    using (var select = new SqlCeCommand("SELECT [Shielded] FROM [Wire] WHERE [id] = 11", connection))
                        Assert.True(Convert.ToBoolean(select.ExecuteScalar()));
                }
            }
            finally
            {
                // File.Delete does not throw for a missing path, so this finally also works when
                // CreateDatabase failed before writing the file.
                File.Delete(sdf);
            }
        }
    }
}
