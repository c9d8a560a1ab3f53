/*
 * Converts each Access .mdb file named on the command line into a SQL Server Compact .sdf file
 * beside it, with the same base name. For each file, Main creates an empty .sdf. ConvertSchema
 * then reads the source tables through ADOX and has ConvertTable and CreateCeColumn build matching
 * destination tables, collecting their names in a shared list. ConvertData then reads each listed
 * table through OLE DB, and CopyData inserts its rows through a SqlCe adapter. When one file
 * fails, the error is logged and the next file is still processed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using ADOX;
using Galmeria.Data;
using Galmeria.Studio.Utils;

namespace DataBaseConverter
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine(string.Format("Process: {0}", Environment.Is64BitProcess ? "x64" : "x86"));
            Console.WriteLine(string.Format("Версия ОС: {0} {1}", Environment.OSVersion, Environment.Is64BitOperatingSystem ? "x64" : "x86"));

            // With no arguments the program prints the usage line and exits without converting
            // anything.
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Galmeria.DataBaseConverter.exe file.mdb [file.mdb ...]: no .mdb file given.");
                return;
            }

            List<string> filePathList = new List<string>();

            for (int i = 0;
                 i < args.Length;
                 i++)
            {
                filePathList.Add(args[i]);
            }

            // Counts files for the progress line, so the second of three arguments prints "(2/3)".
            int currConvertingFile = 0;
            int fileCount = args.Length;

            Stopwatch watch = new Stopwatch();
            watch.Start();

            foreach (string mdbPath in filePathList)
            {
                try
                {
                    // The counter is raised before the existence check, so a missing file still
                    // uses up its number and later files keep matching their argument position.
                    currConvertingFile++;
                    Console.WriteLine(string.Format("Converting: {0} ({1}/{2})", mdbPath, currConvertingFile, fileCount));
                    if (!File.Exists(mdbPath))
                    {
                        Console.WriteLine(string.Format("File not found: {0}", mdbPath));
                        continue;
                    }

                    List<string> tables = new List<string>();

                    #region Create database

                    string mdbFilePath = mdbPath;
                    // For example, C:\data\shop.mdb gives C:\data\shop.sdf, written in the same
                    // folder as the source.
                    string sdfFilePath = Path.ChangeExtension(mdbFilePath, "sdf");

                    string destConnStr = string.Format("Data Source='{0}'", sdfFilePath);
                    string srcConnStr = string.Format("PROVIDER=MICROSOFT.JET.OLEDB.4.0;DATA SOURCE={0};", mdbFilePath);

                    // An existing .sdf of the same name is deleted, so every run builds the
                    // database from nothing and any earlier contents are lost.
                    if (File.Exists(sdfFilePath))
                    {
                        File.Delete(sdfFilePath);
                    }

                    using (SqlCeEngine engine = new SqlCeEngine(destConnStr))
                    {
                        engine.CreateDatabase();
                    }

                    SqlCeConnection destConnection = new SqlCeConnection(destConnStr);
                    destConnection.Open();
                    // The inner catch logs failures from the schema or data steps, and finally
                    // closes the connection either way. The outer catch handles failures before
                    // this point, such as deleting or creating the .sdf.
                    try
                    {
                        // The schema step must come first: it creates the destination tables and
                        // fills the tables list that ConvertData walks.
                        ConvertSchema(destConnection, srcConnStr, tables);
                        ConvertData(destConnection, srcConnStr, tables);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex);
                    }
                    finally
                    {
                        destConnection.Close();
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex);
                }
            }
            watch.Stop();
            // The total time goes to Trace listeners, not to the console.
            Trace.WriteLine(string.Format("Convert all time:{0}", watch.Elapsed));
        }

        /// <summary>
        /// Reads every listed table into the single dataSet and passes each one to CopyData. If a
        /// table's read or copy throws, the empty catch drops it and the loop continues with the
        /// next table.
        /// </summary>
        private static void ConvertData(SqlCeConnection destConnection, string sourceConnStr, List<string> tables)
        {
            DataSet dataSet = new DataSet();
            DataSet destDataSet = new DataSet();
            OleDbConnection mdbConnection = new OleDbConnection(sourceConnStr);
            mdbConnection.Open();

            foreach (string tableName in tables)
            {
                // Doubling "]" keeps a name inside its brackets: a table named a]b is queried as
                // [a]]b].
                string quotedName = tableName.Replace("]", "]]");

                OleDbDataAdapter sqlDataAdapter =
                    new OleDbDataAdapter(string.Format("Select * from [{0}]", quotedName), mdbConnection);

                try
                {
                    // The filled rows stay in the Added state instead of Unchanged. This is what
                    // lets GetChanges in CopyData find them and Update send them as inserts.
                    sqlDataAdapter.AcceptChangesDuringFill = false;
                    sqlDataAdapter.Fill(dataSet, tableName);
                    CopyData(destConnection, dataSet, destDataSet, tableName);
                }
                catch
                {
                }
            }

            mdbConnection.Close();
        }

        /// <summary>
        /// Writes the rows of table <paramref name="tableName"/> that are Added in <paramref name="dataSet"/> into the
        /// destination table of the same name.
        /// </summary>
        internal static void CopyData(SqlCeConnection destConnection, DataSet dataSet, DataSet destDataSet, string tableName)
        {
            string quotedName = tableName.Replace("]", "]]");

            SqlCeDataAdapter sqlCeDataAdapter =
              new SqlCeDataAdapter(string.Format("Select * from [{0}]", quotedName), destConnection);
            // The bracket quotes go around table and column names in the generated commands, so
            // names containing spaces still work.
            SqlCeCommandBuilder sqlCeCommandBuilder = new SqlCeCommandBuilder(sqlCeDataAdapter) { QuotePrefix = "[", QuoteSuffix = "]" };

            sqlCeDataAdapter.UpdateCommand = sqlCeCommandBuilder.GetUpdateCommand();
            sqlCeDataAdapter.InsertCommand = sqlCeCommandBuilder.GetInsertCommand();
            sqlCeDataAdapter.DeleteCommand = sqlCeCommandBuilder.GetDeleteCommand();

            // Filling from the new, empty table gives destDataSet a table named tableName whose
            // schema matches the destination. The merged source rows are then added to it
            // as new rows.
            sqlCeDataAdapter.Fill(destDataSet, tableName);

            // GetChanges returns null when the source table has no rows, so an empty table
            // merges nothing. The destination's schema is kept: a value whose type differs from
            // its column's (a small integer, a date) is converted to the column's type.
            DataSet dataSetDiff = dataSet.GetChanges();
            if (null != dataSetDiff)
            {
                destDataSet.Merge(dataSetDiff, false, MissingSchemaAction.Ignore);
            }

            // Update sends an insert for each Added row in the destination table, which is how the
            // merged source rows reach the .sdf.
            sqlCeDataAdapter.Update(destDataSet.Tables[tableName]);
        }

        /// <summary>
        /// Reads the source schema through ADOX and creates one destination table for each user
        /// table through ConvertTable.
        /// </summary>
        private static void ConvertSchema(SqlCeConnection destConnection, string sourceConnStr, List<string> tables)
        {
            // WARNING!!
            // system requirements "Microsoft ADO Extensions 6.0 for DDL and Security"
            // http://www.microsoft.com/en-gb/download/details.aspx?id=15187

            CeCatalog ceCatalog = new CeCatalog();
            // The catalog is bound to the destination connection here, before any table is
            // appended to it.
            ceCatalog.Create(destConnection);

            Catalog mdbCatalog = new Catalog();
            // The ADOX catalog is opened with the same Jet connection string that ConvertData
            // later uses to read the rows.
            mdbCatalog.let_ActiveConnection(sourceConnStr);

            foreach (ADOX.Table adoxTable in mdbCatalog.Tables)
            {
                ConvertTable(ceCatalog, adoxTable, destConnection, tables);
            }
        }

        /// <summary>Creates the destination table of one source table and lists it for the data copy.</summary>
        internal static void ConvertTable(CeCatalog ceCatalog, ADOX.Table adoxTable, SqlCeConnection destConnection, List<string> tables)
        {
            // Tables whose names start with MSys, as Access's own system tables do, are neither
            // created nor listed for copying.
            if (adoxTable.Name.StartsWith("MSys"))
            {
                return;
            }

            // The name is recorded before the columns are built, under the exact source spelling
            // that ConvertData and CopyData query by.
            tables.Add(adoxTable.Name);
            CeTable ceTable = new CeTable {Name = adoxTable.Name};
            foreach (Column adoxCol in adoxTable.Columns)
            {
                var col = CreateCeColumn(adoxCol);

                // The comparison is case-sensitive, so only a column named exactly "id" becomes
                // the integer primary key. It is created without autoincrement, so the copied id
                // values are stored as they are.
                if (adoxCol.Name == "id")
                {
                    col.Type = SqlDbType.Int;
                    col.Autoincrement = false;
                    col.PrimaryKey = true;
                    ceTable.Columns.Add(col);
                }
                else
                {
                    ceTable.Columns.Add(col);
                }
            }

            ceCatalog.AppendTable(ceTable, destConnection);
        }

        /// <summary>
        /// Maps one ADOX column to a CeColumn, setting its type, its default value and whether it
        /// accepts null.
        /// </summary>
        private static CeColumn CreateCeColumn(Column adoxCol)
        {
            CeColumn result = new CeColumn { Name = adoxCol.Name };

            if (adoxCol.Type == DataTypeEnum.adBoolean)
            {
                // Boolean defaults that read "False" or "True" are rewritten as 0 or 1 on the
                // source column itself. The bit column then receives a numeric default when
                // result.Default is read further down.
                if (adoxCol.Properties["Default"].Value != null)
                {
                    if (adoxCol.Properties["Default"].Value.ToString() == "False")
                    {
                        adoxCol.Properties["Default"].Value = 0;
                    }
                    if (adoxCol.Properties["Default"].Value.ToString() == "True")
                    {
                        adoxCol.Properties["Default"].Value = 1;
                    }
                }
                result.Type = SqlDbType.Bit;
            }
            else if (adoxCol.Type == DataTypeEnum.adInteger)
            {
                result.Type = SqlDbType.Int;
            }
            else if (adoxCol.Type == DataTypeEnum.adVarWChar)
            {
                // Both kinds of Access text become NText, so no length limit from the source is
                // carried into the destination.
                result.Type = SqlDbType.NText;
            }
            else if (adoxCol.Type == DataTypeEnum.adLongVarWChar)
            {
                result.Type = SqlDbType.NText;
            }
            else if (adoxCol.Type == DataTypeEnum.adDouble)
            {
                result.Type = SqlDbType.Float;
            }
            // The other types of an Access file take the column types the data library gives
            // their values in an .sdf: whole numbers int, other numbers float, binary data image,
            // dates and the rest text.
            else if (adoxCol.Type == DataTypeEnum.adSmallInt || adoxCol.Type == DataTypeEnum.adUnsignedTinyInt)
            {
                result.Type = SqlDbType.Int;
            }
            else if (adoxCol.Type == DataTypeEnum.adSingle || adoxCol.Type == DataTypeEnum.adCurrency || adoxCol.Type == DataTypeEnum.adNumeric)
            {
                result.Type = SqlDbType.Float;
            }
            else if (adoxCol.Type == DataTypeEnum.adVarBinary || adoxCol.Type == DataTypeEnum.adLongVarBinary)
            {
                result.Type = SqlDbType.Image;
            }
            else if (adoxCol.Type == DataTypeEnum.adDate || adoxCol.Type == DataTypeEnum.adWChar || adoxCol.Type == DataTypeEnum.adGUID)
            {
                result.Type = SqlDbType.NText;
            }

            // Whatever value the Default property holds, including null, is copied into the
            // destination column.
            if (adoxCol.Properties["Default"] != null)
            {
                result.Default = adoxCol.Properties["Default"].Value;
            }

            // The Nullable property's value is cast straight to bool, so the source must supply it
            // for every column.
            result.Nullable = (bool)adoxCol.Properties["Nullable"].Value;

            return result;
        }
    }
}
