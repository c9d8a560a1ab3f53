/*
 * Manages one database file for a data assembly, keeping its typed sources as children. Open takes
 * the connection kind from the file extension, opens the connection, adds missing tables and
 * columns (.sdf only), runs the old-field converters, and then LoadTables. LoadTables reads every
 * typed table and every list-field link table into one DataSet and gives each typed source its
 * adapters. Close empties all of this again, so a later Open reloads from scratch. The many
 * UserSelect overloads all go through Choose or FilterSelect into ChooseDataObject, which shows
 * the database window for this source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Data
{
    /// <summary>
    /// One opened database file of a data assembly: a SQL CE file (.sdf) or an Access file (.mdb).
    /// It holds one typed source per table of the assembly, fills their tables into one DataSet
    /// from the file when first read and makes the commands that write them back.
    /// </summary>
    class DataSource : ItemComposite, IDataSource
    {
        /// <summary>
        /// The typed sources are built from this assembly's DataTypes in the constructor, and
        /// RunOldFieldConverters reaches the DataModel through its parent.
        /// </summary>
        private readonly DataAssembly _dataAssembly;
        /// <summary>
        /// Holds the typed sources' tables, which stay across Close, and the link tables of list
        /// fields, which Close removes.
        /// </summary>
        private readonly DataSet _dataSet = new DataSet();
        /// <summary>
        /// Opened by Open and disposed by Close. Its concrete type, OleDb or SqlCe, has to agree
        /// with DataBaseType, because CreateDataAdapter casts it to that type.
        /// </summary>
        private DbConnection _dbConnection;
        private string _path;
        private bool _isOpened;
        /// <summary>
        /// Set only after every table has been filled. Close clears it, so the next LoadTables
        /// reads the file again.
        /// </summary>
        private bool _isTablesLoaded;
        /// <summary>
        /// Blocks re-entry: while it is set, LoadTables returns at once. It is set during schema
        /// changes and conversion in Open, and during the fill itself.
        /// </summary>
        private bool _isLoadingTables;
        private bool _isUpdatable = true;
        private bool _isChecked;
        /// <summary>
        /// Nesting depth of BeginUpdateTypedSources and EndUpdateTypedSources. For Begin, Begin,
        /// End, End, only the first Begin and the last End touch the collections.
        /// </summary>
        private int _updateTypedSourcesCount;
        /// <summary>
        /// When null, the database window keeps its own title.
        /// </summary>
        private string _databaseFormTitle;

        public DataSource(DataAssembly dataAssembly)
        {
            _dataAssembly = dataAssembly;
            Name = dataAssembly.Name;
            Image = Galmeria.Platform.Images.DB;
            HideEmptyTable = true;
            IsEnableEditMultypleObjects = true;
            // Stays Sdf until Open reads the real extension.
            DataBaseType = DataBaseType.Sdf;
            // One typed source per data type, in the assembly's order; LoadTables later fills them
            // in this same order.
            foreach (DataType dataType in dataAssembly.DataTypes)
                DataTypedSources.Add(new DataTypedSource(dataType));
        }

        protected override IItemCollection<IItem> CreateItemCollection()
        {
            // Children must be this collection type, because DataTypedSources casts Children with
            // as and would otherwise be null.
            return new DataTypedSourceCollection(this);
        }

        #region Properties

        public DataTypedSourceCollection DataTypedSources
        {
            get { return Children as DataTypedSourceCollection; }
        }

        IDataTypedSourceCollection IDataSource.DataTypedSources
        {
            get { return DataTypedSources; }
        }

        public DataAssembly DataAssembly
        {
            get { return _dataAssembly; }
        }

        IDataAssembly IDataSource.DataAssembly
        {
            get { return _dataAssembly; }
        }

        public IDataDomain DataDomain
        {
            // Null while the source is not inside a domain.
            get { return Parent as IDataDomain; }
        }

        IDataSource IDataSourceProvider.DataSource
        {
            get { return this; }
        }

        /// <summary>The tables of the typed sources once loaded.</summary>
        public DataSet DataSet
        {
            get { return _dataSet; }
        }

        /// <summary>The open connection to the file (SqlCeConnection or OleDbConnection).</summary>
        public DbConnection DbConnection
        {
            get { return _dbConnection; }
        }

        public DataBaseType DataBaseType { get; set; }

        public string Path
        {
            get { return _path; }
        }

        public bool IsOpened
        {
            get { return _isOpened; }
        }

        public bool IsTablesLoaded
        {
            get { return _isTablesLoaded; }
        }

        public bool IsDirty { get; set; }

        public bool HideEmptyTable { get; set; }

        public bool IsEnableEditMultypleObjects { get; set; }

        public IDataTypedSource LastSelectedTypedSource { get; set; }

        /// <summary>Set while a user selection runs: called with each object created in the dialog.</summary>
        public NewFiltredObjectDelegate NewFiltredObject { get; set; }

        /// <summary>
        /// While false, the typed sources only queue their changes; set back to true, the queued
        /// tables and commands are written.
        /// </summary>
        public bool IsUpdatable
        {
            get { return _isUpdatable; }
            set
            {
                // Assigning the same value does nothing. Turning it on only writes delayed tables
                // when the source is open.
                if (_isUpdatable == value)
                    return;
                _isUpdatable = value;
                if (value && _isOpened)
                    foreach (DataTypedSource typedSource in DataTypedSources)
                        typedSource.UpdateDelayedTables();
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // CheckedChanged fires only when the value actually changes.
                if (_isChecked == value)
                    return;
                _isChecked = value;
                if (CheckedChanged != null)
                    CheckedChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckedChanged;

        public event EventHandler PathChanged;

        #endregion

        #region Open, create, save, close

        /// <summary>Asks for a file and opens it.</summary>
        public void Open()
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "DataSource files (*.sdf)|*.sdf|Access files (*.mdb)|*.mdb";
                // If the dialog is cancelled, the current file, open or not, is left as it is.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                // Opens with table changes and loads the tables, just like Open(path).
                Open(dialog.FileName, true);
            }
        }

        public void Open(string path)
        {
            Open(path, true);
        }

        public void Open(string path, bool needModifyTables)
        {
            // Chains to Open(path, false, needModifyTables), so the tables are loaded.
            Open(path, false, needModifyTables);
        }

        /// <summary>
        /// Opens the file; with needModifyTables the tables and columns the assembly's types have
        /// and the file lacks are added (SQL CE files). The tables are filled when first read;
        /// loadOnlyInformationTable leaves them unread. No path: a new database, which becomes a file when it is saved.
        /// </summary>
        public void Open(string path, bool loadOnlyInformationTable, bool needModifyTables)
        {
            // Opening again first closes the current file, dropping all loaded rows and objects.
            if (_isOpened)
                Close();
            // An empty path still closes an already open source and leaves it closed, with _path
            // unchanged.
            if (string.IsNullOrEmpty(path))
                return;

            SetPath(path);
            // The path is set and PathChanged raised before the connection is made. A .xml path
            // then fails in CreateConnection with NotSupportedException and the source stays
            // closed.
            DataBaseType = GetDataBaseType(path);
            _dbConnection = CreateConnection(path);
            _dbConnection.Open();
            // Set only after the connection has opened. If Open throws, _isOpened stays false, so
            // LoadTables and ContainsSqlColumn do nothing.
            _isOpened = true;

            // The tables are read only once the file has them and their old columns are converted.
            _isLoadingTables = true;
            try
            {
                // Only .sdf files, because ModifyTables casts the connection to SqlCeConnection.
                if (needModifyTables && DataBaseType == DataBaseType.Sdf)
                    ModifyTables();
                if (!loadOnlyInformationTable)
                    RunOldFieldConverters();
            }
            finally
            {
                // Cleared in finally. A failed schema change must not leave the flag set, or every
                // later LoadTables would return without loading.
                _isLoadingTables = false;
            }

            // Called after the flag has been cleared; called with it set, it would return at once.
            if (!loadOnlyInformationTable)
                LoadTables();
            // The file may already hold new tables or columns, but the source starts out clean.
            IsDirty = false;
        }

        /// <summary>Creates an empty SQL CE file with the tables of the assembly and opens it.</summary>
        public void Create(string path)
        {
            // Makes an empty file. Open(path, true) then adds every table and column, since the
            // file has none yet; SaveAs deletes an existing file before it gets here.
            using (var engine = new SqlCeEngine(GetConnectionString(path)))
                engine.CreateDatabase();
            Open(path, true);
        }

        public void Save()
        {
            // IsDirty is cleared only after every typed source has accepted its changes. An
            // exception from any of them leaves it set.
            AcceptChanges();
            IsDirty = false;
        }

        /// <summary>
        /// A source that is not open yet gets a new file; an open one is written and copied to
        /// the new path, which it then opens.
        /// </summary>
        public void SaveAs(string path)
        {
            if (!_isOpened)
            {
                // A closed source gets a fresh empty file at the path, replacing any file already
                // there.
                if (File.Exists(path))
                    File.Delete(path);
                Create(path);
                return;
            }
            AcceptChanges();
            // Full paths are compared ignoring case, so "C:\db\a.sdf" and "c:\DB\.\a.sdf" are the
            // same file: the changes are written and nothing is copied.
            if (string.Equals(System.IO.Path.GetFullPath(path), System.IO.Path.GetFullPath(_path), StringComparison.OrdinalIgnoreCase))
                return;
            var oldPath = _path;
            // The connection is disposed before the copy, so the old file is no longer held open
            // while it is copied.
            Close();
            File.Copy(oldPath, path, true);
            // The copy is reopened with table changes and its tables loaded, so the source now
            // points at the new path.
            Open(path, true);
        }

        public void Close()
        {
            // Closed first, so that reading the tables below loads nothing.
            _isOpened = false;
            _isTablesLoaded = false;
            foreach (DataTypedSource typedSource in DataTypedSources)
            {
                // The typed tables stay in the DataSet but are emptied. Dropping the adapters
                // means nothing is left tied to the disposed connection.
                typedSource.DataObjects.Clear();
                typedSource.DataTable.Clear();
                typedSource.DataAdapter = null;
                typedSource.AdaptersForCollection.Clear();
            }
            // The link tables of the list fields are made anew when the tables are loaded again.
            var typedTables = DataTypedSources.Cast<DataTypedSource>().Select(ts => ts.DataTable).ToList();
            // ToList takes a snapshot first, because the DataSet's table collection cannot change
            // while it is being enumerated.
            foreach (var table in _dataSet.Tables.Cast<DataTable>().Where(table => !typedTables.Contains(table)).ToList())
                _dataSet.Tables.Remove(table);
            if (_dbConnection != null)
            {
                _dbConnection.Dispose();
                _dbConnection = null;
            }
        }

        /// <summary>Closes the source and takes it out of its domain.</summary>
        public void Remove()
        {
            Close();
            if (Parent != null)
                Parent.Children.Remove(this);
        }

        public void SetDirty()
        {
            IsDirty = true;
        }

        private void SetPath(string path)
        {
            _path = path;
            // Only the first path names the source: opening "D:\data\Shop.sdf" with an empty Text
            // gives "Shop", and later paths keep that name.
            if (string.IsNullOrEmpty(Text))
                Text = System.IO.Path.GetFileNameWithoutExtension(path);
            // Raised on every call, even when the path has not changed.
            if (PathChanged != null)
                PathChanged(this, EventArgs.Empty);
        }

        private static DataBaseType GetDataBaseType(string path)
        {
            // ToLowerInvariant lets ".MDB" match. A null path or one with no extension becomes an
            // empty string and falls back to Sdf.
            var extension = (System.IO.Path.GetExtension(path) ?? string.Empty).ToLowerInvariant();
            if (extension == ".mdb")
                return DataBaseType.Mdb;
            if (extension == ".xml")
                return DataBaseType.Xml;
            return DataBaseType.Sdf;
        }

        private static string GetConnectionString(string path)
        {
            // SqlCeEngine in Create and SqlCeConnection both use this same string.
            return string.Format("Data Source={0};Persist Security Info=False;", path);
        }

        private DbConnection CreateConnection(string path)
        {
            if (DataBaseType == DataBaseType.Mdb)
                return new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", path));
            if (DataBaseType != DataBaseType.Sdf)
                throw new NotSupportedException(string.Format("Тип базы данных не поддерживается: {0}", path));
            return new SqlCeConnection(GetConnectionString(path));
        }

        #endregion

        #region Tables

        /// <summary>
        /// Adds to the file the tables of the typed sources it lacks, and to each table the
        /// columns it lacks, as the typed sources' tables lay them out.
        /// </summary>
        private void ModifyTables()
        {
            // The cast is valid only because Open calls this method just for Sdf.
            var connection = (SqlCeConnection)_dbConnection;
            var catalog = new CeCatalog();
            catalog.Create(connection);
            foreach (DataTypedSource typedSource in DataTypedSources)
            {
                ModifyTable(catalog, connection, typedSource.DataTable);
                foreach (DataFieldList field in typedSource.DataType.DataFieldsList)
                    ModifyTable(catalog, connection, CreateCollectionTable(field));
            }
        }

        private static void ModifyTable(CeCatalog catalog, SqlCeConnection connection, DataTable table)
        {
            // Table names are compared ignoring case: a file table "goods" matches the typed table
            // "Goods".
            CeTable ceTable = catalog.Tables.FirstOrDefault(t => string.Equals(t.Name, table.TableName, StringComparison.OrdinalIgnoreCase));
            if (ceTable == null)
            {
                ceTable = new CeTable { Name = table.TableName };
                foreach (DataColumn column in table.Columns)
                    ceTable.Columns.Add(CreateCeColumn(column));
                catalog.AppendTable(ceTable, connection);
                // A new table is created with all of its columns at once, so there is nothing left
                // to append.
                return;
            }
            // Existing columns are never changed or dropped; only columns that are missing are
            // appended.
            foreach (DataColumn column in table.Columns)
                if (!ceTable.Columns.Any(c => string.Equals(c.Name, column.ColumnName, StringComparison.OrdinalIgnoreCase)))
                    ceTable.AppendColumn(CreateCeColumn(column), connection);
        }

        /// <summary>
        /// The table of a list field's links ("Table_Field"): one row per link, key1 the owner's
        /// id, key2 the linked row's id, index its place in an ordered list.
        /// </summary>
        private static DataTable CreateCollectionTable(DataFieldList field)
        {
            var table = new DataTable(GetCollectionTableName(field));
            var id = new DataColumn("id", typeof(int)) { AutoIncrement = true, AutoIncrementSeed = 1, AutoIncrementStep = 1, Unique = true };
            table.Columns.Add(id);
            table.PrimaryKey = new[] { id };
            table.Columns.Add(new DataColumn("key1", typeof(int)));
            table.Columns.Add(new DataColumn("key2", typeof(int)));
            table.Columns.Add(new DataColumn("index", typeof(int)) { DefaultValue = 0 });
            return table;
        }

        private static string GetCollectionTableName(DataFieldList field)
        {
            // For example, type "Order" with field "Items" gives the link table "Order_Items".
            return string.Format("{0}_{1}", field.DataType.Name, field.Name);
        }

        /// <summary>The loaded table of a list field's links.</summary>
        internal DataTable GetCollectionTable(DataFieldList field)
        {
            // If the source is closed, or the tables are being loaded, this does nothing. A
            // missing link table is then created empty below.
            LoadTables();
            var name = GetCollectionTableName(field);
            var table = _dataSet.Tables[name];
            if (table == null)
            {
                table = CreateCollectionTable(field);
                _dataSet.Tables.Add(table);
            }
            return table;
        }

        private static CeColumn CreateCeColumn(DataColumn column)
        {
            var ceColumn = new CeColumn
            {
                Name = column.ColumnName,
                Type = GetCeColumnType(column.DataType),
                PrimaryKey = column.ColumnName == "id",
                Nullable = column.ColumnName != "id"
            };
            if (column.DefaultValue != null && column.DefaultValue != DBNull.Value)
                ceColumn.Default = column.DefaultValue is Enum ? Convert.ToInt32(column.DefaultValue) : column.DefaultValue;
            return ceColumn;
        }

        private static SqlDbType GetCeColumnType(Type type)
        {
            if (type == typeof(bool))
                return SqlDbType.Bit;
            // uint goes to BigInt, because values above int.MaxValue would not fit in Int.
            if (type == typeof(long) || type == typeof(ulong) || type == typeof(uint))
                return SqlDbType.BigInt;
            if (type == typeof(int) || type == typeof(short) || type == typeof(ushort) || type == typeof(byte) || type == typeof(sbyte) || type.IsEnum)
                return SqlDbType.Int;
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
                return SqlDbType.Float;
            if (type == typeof(byte[]))
                return SqlDbType.Image;
            // string and every type not listed above, DateTime included, are stored as NText.
            return SqlDbType.NText;
        }

        /// <summary>
        /// Fills each typed source's table from the file (once, while the source is open) and
        /// gives it the adapter that writes it back.
        /// </summary>
        public void LoadTables()
        {
            // Skips when the source is closed, when the tables are already loaded, or when it is
            // re-entered during loading, for example through GetCollectionTable.
            if (!_isOpened || _isTablesLoaded || _isLoadingTables)
                return;
            _isLoadingTables = true;
            bool isUpdatable = _isUpdatable;
            // Rows read from the file must not be written back while they are added.
            _isUpdatable = false;
            // The rows' objects are made once every table is filled, so a record finds the records it refers to.
            var filled = new List<DataTypedSource>();
            try
            {
                foreach (DataTypedSource typedSource in DataTypedSources)
                {
                    DataTable table = typedSource.DataTable;
                    // Typed tables kept from an earlier load are already in the DataSet and are
                    // not added a second time.
                    if (table.DataSet == null)
                        _dataSet.Tables.Add(table);
                    // The adapter is assigned even when the file has no such table; that table
                    // then stays empty and is not added to filled.
                    DbDataAdapter adapter = CreateDataAdapter(string.Format("SELECT * FROM [{0}]", table.TableName));
                    if (ContainsSqlTable(table.TableName))
                    {
                        typedSource.BeginLoadData();
                        // The source is recorded before Fill, so a Fill that throws still gets its
                        // EndLoadData in finally.
                        filled.Add(typedSource);
                        adapter.Fill(table);
                    }
                    typedSource.DataAdapter = adapter;

                    foreach (DataFieldList field in typedSource.DataType.DataFieldsList)
                    {
                        DataTable linkTable = CreateCollectionTable(field);
                        // A new link table is added on every load; this relies on Close having
                        // removed the ones from before.
                        _dataSet.Tables.Add(linkTable);
                        DbDataAdapter linkAdapter = CreateDataAdapter(string.Format("SELECT * FROM [{0}]", linkTable.TableName));
                        if (ContainsSqlTable(linkTable.TableName))
                            linkAdapter.Fill(linkTable);
                        // Each link adapter is stored as a key with its table name as the value,
                        // one entry per list field.
                        typedSource.AdaptersForCollection[linkAdapter] = linkTable.TableName;
                    }
                }
                // An exception before this line leaves it false, so the tables count as not
                // loaded.
                _isTablesLoaded = true;
            }
            finally
            {
                foreach (DataTypedSource typedSource in filled)
                    typedSource.EndLoadData();
                // Restores the caller's value without going through the property setter, so no
                // delayed writes are triggered.
                _isUpdatable = isUpdatable;
                _isLoadingTables = false;
            }
        }

        private DbDataAdapter CreateDataAdapter(string selectText)
        {
            // The casts fail unless _dbConnection is the kind of connection that DataBaseType
            // names.
            if (DataBaseType == DataBaseType.Mdb)
                return new OleDbDataAdapter(selectText, (OleDbConnection)_dbConnection);
            return new SqlCeDataAdapter(selectText, (SqlCeConnection)_dbConnection);
        }

        /// <summary>A command on this source's kind of connection.</summary>
        public DbCommand CreateDbCommand(string cmdText, DbConnection connection)
        {
            if (DataBaseType == DataBaseType.Mdb)
                return new OleDbCommand(cmdText, connection as OleDbConnection);
            return new SqlCeCommand(cmdText, connection as SqlCeConnection);
        }

        private DbParameter CreateDbParameter(string name, object value)
        {
            if (DataBaseType == DataBaseType.Mdb)
                return new OleDbParameter(name, value);
            return new SqlCeParameter(name, value);
        }

        private bool ContainsSqlTable(string tableName)
        {
            // The table name is passed as a parameter, not spliced into the SQL. Case handling is
            // left to the engine.
            using (var command = CreateDbCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @table", _dbConnection))
            {
                command.Parameters.Add(CreateDbParameter("@table", tableName));
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>True when the file's table has the column.</summary>
        public bool ContainsSqlColumn(string columnName, string tableName)
        {
            // A closed source reports no columns, so conversion steps and GetSqlValue are skipped.
            if (!_isOpened)
                return false;
            using (var command = CreateDbCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @table AND COLUMN_NAME = @column", _dbConnection))
            {
                command.Parameters.Add(CreateDbParameter("@table", tableName));
                command.Parameters.Add(CreateDbParameter("@column", columnName));
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        public void RemoveSqlColumn(string columnName, string tableName)
        {
            // Names are bracketed but not checked. DataBaseConverter calls this only after
            // ContainsSqlColumn has found the column.
            using (var command = CreateDbCommand(string.Format("ALTER TABLE [{0}] DROP COLUMN [{1}]", tableName, columnName), _dbConnection))
                command.ExecuteNonQuery();
        }

        /// <summary>One field of one row read straight from the file (lazy fields); null when absent.</summary>
        public object GetSqlValue(string fieldName, string tableName, int id)
        {
            // A missing column gives null instead of an SQL error. A missing row, or a DBNull
            // value, also gives null, so these cases cannot be told apart.
            if (!_isOpened || !ContainsSqlColumn(fieldName, tableName))
                return null;
            using (var command = CreateDbCommand(string.Format("SELECT [{0}] FROM [{1}] WHERE [id] = @id", fieldName, tableName), _dbConnection))
            {
                command.Parameters.Add(CreateDbParameter("@id", id));
                var value = command.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        /// <summary>
        /// The picture a file reference names: relative names lie in the folder named after the
        /// database file beside it.
        /// </summary>
        public System.Windows.Media.ImageSource GetImg(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(_path))
                return null;
            // With _path "D:\data\Shop.sdf", the name "img\a.png" resolves to
            // "D:\data\Shop\img\a.png"; rooted names are used as they are.
            var imagePath = System.IO.Path.IsPathRooted(fileName)
                ? fileName
                : System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_path), System.IO.Path.GetFileNameWithoutExtension(_path), fileName);
            if (!File.Exists(imagePath))
                return null;
            var image = new System.Windows.Media.Imaging.BitmapImage();
            image.BeginInit();
            // OnLoad reads the whole file during EndInit, so the file is not left open after the
            // image is made.
            image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            image.UriSource = new Uri(imagePath);
            image.EndInit();
            return image;
        }

        /// <summary>Runs the registered converters whose old field names the file still has.</summary>
        private void RunOldFieldConverters()
        {
            // Converters come only from the DataModel that holds the assembly; without one,
            // nothing is converted.
            var dataModel = _dataAssembly.Parent as DataModel;
            if (dataModel == null)
                return;
            foreach (var converter in dataModel.GetOldFieldConverters().Values)
                if (converter.NeedConvert(this))
                    converter.RunConverter(this, converter.Attributes, null);
        }

        #endregion

        #region Typed sources

        public IDataTypedSource GetDataTypedSource(IDataType type)
        {
            return DataTypedSources[type];
        }

        public string GetTableName(Type type)
        {
            // Returns null for a type this assembly has no table for, whereas GetTypedSource
            // throws in that case.
            var typedSource = DataTypedSources[type];
            return typedSource != null ? typedSource.DataType.Name : null;
        }

        public string GetTableText(Type type)
        {
            var typedSource = DataTypedSources[type];
            return typedSource != null ? typedSource.DataType.Text : null;
        }

        public void AcceptChanges()
        {
            foreach (DataTypedSource typedSource in DataTypedSources)
                typedSource.AcceptChanges();
        }

        public void BeginUpdateTypedSources()
        {
            // The post-increment means only the step from 0 to 1 begins updates on the
            // collections.
            if (_updateTypedSourcesCount++ == 0)
                foreach (DataTypedSource typedSource in DataTypedSources)
                    typedSource.DataObjects.BeginUpdate();
        }

        public void EndUpdateTypedSources()
        {
            // End calls without a matching Begin are ignored, so the count never goes below zero.
            if (_updateTypedSourcesCount == 0)
                return;
            if (--_updateTypedSourcesCount == 0)
                foreach (DataTypedSource typedSource in DataTypedSources)
                    typedSource.DataObjects.EndUpdate();
        }

        private DataTypedSource GetTypedSource(Type type)
        {
            var typedSource = DataTypedSources[type];
            if (typedSource == null)
                throw new ArgumentException(string.Format("В базе данных нет таблицы для типа {0}", type.FullName));
            return typedSource;
        }

        public void SaveObject<T>(T objectToSave, int id) where T : class
        {
            // The table is chosen by the object's runtime type, not by T.
            GetTypedSource(objectToSave.GetType()).SaveObject(objectToSave, id);
        }

        public object LoadObject(Type type, int id, bool isNewInstance)
        {
            var dataObject = GetTypedSource(type).GetDataObject(id);
            if (dataObject == null)
                return null;
            // With isNewInstance false, the caller gets the object held by the row, shared with
            // every other user. With true, a new instance is created and filled with isDbCash
            // false.
            if (!isNewInstance)
                return dataObject.Object;
            var result = dataObject.DataType.CreateInstance();
            dataObject.LoadObject(result, false);
            return result;
        }

        public T LoadObject<T>(int id, bool isNewInstance) where T : class
        {
            return LoadObject(typeof(T), id, isNewInstance) as T;
        }

        /// <summary>Loads the row with the id into the object; false when there is none.</summary>
        public bool LoadObject(object obj, int id, bool isDbCash)
        {
            var dataObject = GetTypedSource(obj.GetType()).GetDataObject(id);
            if (dataObject == null)
                return false;
            dataObject.LoadObject(obj, isDbCash);
            return true;
        }

        public void LoadTypedSource<T>(ICollection<T> collectionToLoad) where T : class
        {
            foreach (var item in LoadTypedSource<T>())
                collectionToLoad.Add(item);
        }

        public T[] LoadTypedSource<T>() where T : class
        {
            return GetTypedSource(typeof(T)).LoadTypedSource().OfType<T>().ToArray();
        }

        public T[] Select<T>(string filter, string sort) where T : class
        {
            // The filter and sort run on the typed source, and every match is loaded into a new
            // instance.
            return GetTypedSource(typeof(T)).Select(filter, sort).Select(dataObject => LoadObject(typeof(T), dataObject.Id, true) as T).ToArray();
        }

        public T[] Select<T>(Predicate<T> predicate) where T : class
        {
            // Every object of the table is loaded, and the predicate is then run in memory.
            return LoadTypedSource<T>().Where(item => predicate(item)).ToArray();
        }

        public T[] Select<T>(IDataFilter filter) where T : class
        {
            return Select<T>(filter.GetFilter(), filter.GetSortOrder());
        }

        #endregion

        #region User selection

        public void SetDatabaseFormTitle(string text)
        {
            _databaseFormTitle = text;
        }

        public void SetDefaultDatabaseFormTitle()
        {
            _databaseFormTitle = null;
        }

        public IDataObject UserSelect()
        {
            // Every UserSelect overload fills in nulls for what it does not take and passes dbId,
            // which defaults to -1, on to Choose or FilterSelect.
            return Choose((Type[])null, null, null, null, null, -1);
        }

        public IDataObject UserSelect(Type type, int dbId = -1)
        {
            return Choose(new[] { type }, null, null, null, null, dbId);
        }

        public IDataObject UserSelect<T>() where T : class
        {
            return UserSelect(typeof(T));
        }

        public IDataObject UserSelect<T>(Predicate<T> predicate) where T : class
        {
            return Choose(new[] { typeof(T) }, ToUserSelectPredicate(predicate), null, null, null, -1);
        }

        public IDataObject UserSelect<T>(Predicate<T> predicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1) where T : class
        {
            return Choose(new[] { typeof(T) }, ToUserSelectPredicate(predicate), null, newFiltredObjectDelegate, null, dbId);
        }

        public IDataObject UserSelect(TreeState state)
        {
            return Choose((Type[])null, null, state, null, null, -1);
        }

        public IDataObject UserSelect(Type type, TreeState state, int dbId = -1)
        {
            return Choose(new[] { type }, null, state, null, null, dbId);
        }

        public IDataObject UserSelect(Type[] types, int dbId = -1)
        {
            return Choose(types, null, null, null, null, dbId);
        }

        public IDataObject UserSelect<T>(TreeState state) where T : class
        {
            return UserSelect(typeof(T), state);
        }

        public IDataObject UserSelect<T>(Predicate<T> predicate, TreeState state) where T : class
        {
            return Choose(new[] { typeof(T) }, ToUserSelectPredicate(predicate), state, null, null, -1);
        }

        public IDataObject UserSelect<T>(Predicate<T> predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1) where T : class
        {
            return Choose(new[] { typeof(T) }, ToUserSelectPredicate(predicate), state, newFiltredObjectDelegate, null, dbId);
        }

        /// <summary>The filter is a DataTable.Select expression over the table's columns.</summary>
        public IDataObject UserSelect<T>(string filter) where T : class
        {
            return UserSelect(typeof(T), filter);
        }

        public IDataObject UserSelect(Type type, string filter, int dbId = -1)
        {
            return FilterSelect(type, filter, null, dbId);
        }

        public IDataObject UserSelect(Type type, string filter, TreeState state, int dbId = -1)
        {
            return FilterSelect(type, filter, state, dbId);
        }

        private static UserSelectPredicate ToUserSelectPredicate<T>(Predicate<T> predicate) where T : class
        {
            if (predicate == null)
                return null;
            // Objects of other types are rejected before the typed predicate is called, so it
            // never sees them.
            return obj => obj is T && predicate((T)obj);
        }

        private IDataObject FilterSelect(Type type, string filter, TreeState? state, int dbId)
        {
            UserSelectPredicate predicate = null;
            if (!string.IsNullOrEmpty(filter))
            {
                // The filter is run once, before the window opens; if "price > 10" matches ids 3
                // and 7, only those rows can be chosen.
                var ids = new HashSet<int>(GetTypedSource(type).Select(filter, null).Select(dataObject => dataObject.Id));
                predicate = obj => obj is DataObject && ids.Contains(((DataObject)obj).Id);
                // The predicate tests the DataObject's Id directly, so it goes straight to
                // ChooseDataObject and skips Choose's unwrapping to the held object.
                return ChooseDataObject(new[] { type }, predicate, state, null, null, dbId);
            }
            // Without a filter the window is not limited to particular rows.
            return Choose(new[] { type }, null, state, null, null, dbId);
        }

        public IDataObject UserSelect(Type[] types, TreeState state, int dbId = -1)
        {
            return Choose(types, null, state, null, null, dbId);
        }

        public IDataObject UserSelect(Type[] types, UserSelectPredicate predicate, int dbId = -1)
        {
            return Choose(types, predicate, null, null, null, dbId);
        }

        public IDataObject UserSelect(UserSelectPredicate predicate, int dbId = -1)
        {
            return Choose((Type[])null, predicate, null, null, null, dbId);
        }

        public IDataObject UserSelect(UserSelectPredicate predicate, TreeState state, int dbId = -1)
        {
            return Choose((Type[])null, predicate, state, null, null, dbId);
        }

        public IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state, int dbId = -1)
        {
            return Choose(new[] { type }, predicate, state, null, null, dbId);
        }

        public IDataObject UserSelect(Type type, UserSelectPredicate predicate, int dbId = -1)
        {
            return Choose(new[] { type }, predicate, null, null, null, dbId);
        }

        public IDataObject UserSelect(UserSelectPredicate predicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1)
        {
            return Choose((Type[])null, predicate, null, newFiltredObjectDelegate, null, dbId);
        }

        public IDataObject UserSelect(UserSelectPredicate predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1)
        {
            return Choose((Type[])null, predicate, state, newFiltredObjectDelegate, null, dbId);
        }

        public IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1)
        {
            return Choose(new[] { type }, predicate, state, newFiltredObjectDelegate, null, dbId);
        }

        public IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, UserSelectPredicate commonPredicate, int dbId = -1)
        {
            return Choose(new[] { type }, predicate, state, newFiltredObjectDelegate, commonPredicate, dbId);
        }

        public IDataObject UserSelect(Type type, UserSelectPredicate predicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1)
        {
            return Choose(new[] { type }, predicate, null, newFiltredObjectDelegate, null, dbId);
        }

        /// <summary>The predicates test the objects the rows hold.</summary>
        private IDataObject Choose(Type[] types, UserSelectPredicate predicate, TreeState? state, NewFiltredObjectDelegate newFiltredObjectDelegate, UserSelectPredicate commonPredicate, int dbId)
        {
            UserSelectPredicate objectPredicate = null;
            // When neither predicate is given, this stays null and the window shows every object.
            if (predicate != null || commonPredicate != null)
                objectPredicate = obj =>
                {
                    var dataObject = obj as IDataObject;
                    // Data objects are unwrapped to the objects their rows hold; anything else is
                    // tested as it is.
                    var value = dataObject != null ? dataObject.Object : obj;
                    return (predicate == null || predicate(value)) && (commonPredicate == null || commonPredicate(value));
                };
            return ChooseDataObject(types, objectPredicate, state, newFiltredObjectDelegate, commonPredicate, dbId);
        }

        /// <summary>
        /// Shows the database window on this source, limited to the tables of the types and to the
        /// objects the predicate (over data objects) accepts; returns the object chosen or null.
        /// </summary>
        private IDataObject ChooseDataObject(Type[] types, UserSelectPredicate dataObjectPredicate, TreeState? state, NewFiltredObjectDelegate newFiltredObjectDelegate, UserSelectPredicate commonPredicate, int dbId)
        {
            // Loads the rows before the window opens. On a closed source this does nothing.
            LoadTables();
            IItemType[] itemTypes = null;
            if (types != null)
                itemTypes = types.Select(t => DataTypedSources[t]).Where(ts => ts != null).Select(ts => (IItemType)ts.DataType).ToArray();
            var window = new Forms.WPF.DataBaseWindow(itemTypes);
            if (!string.IsNullOrEmpty(_databaseFormTitle))
                window.Text = _databaseFormTitle;
            window.CloseOnDblClick = true;
            if (dataObjectPredicate != null)
                window.DataObjectFilter = item => !(item is IDataObject) || dataObjectPredicate(item);
            // Set only for as long as the dialog is open, and cleared in finally even if the
            // dialog throws.
            NewFiltredObject = newFiltredObjectDelegate;
            try
            {
                window.AddRoot(this, dbId);
                // ShowDialog returns bool?, so cancelling or closing the window returns null.
                if (window.ShowDialog() != true)
                    return null;
                var selected = window.SelectedDataObjects;
                // When several objects are selected, only the first one is returned.
                return selected.Length > 0 ? selected[0] : null;
            }
            finally
            {
                NewFiltredObject = null;
            }
        }

        #endregion
    }
}
