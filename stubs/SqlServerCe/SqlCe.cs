// Stand-in for Microsoft SQL Server Compact 4.0's System.Data.SqlServerCe.dll (no package can be had here):
// the SqlCe classes the Studio line calls, handing the SQL on to SQLite through Mono's Mono.Data.Sqlite
// provider (Debian's libsqlite3). A database file (.sdf) is a SQLite file. Where the given SQL speaks
// SQL Server Compact's dialect (INFORMATION_SCHEMA views, IDENTITY columns, "?" placeholders), it is
// translated here before SQLite runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>Turns SQL Server Compact's SQL and connection strings into SQLite's.</summary>
    internal static class SqlCeDialect
    {
        private const string TypeName =
            "lower(trim(CASE WHEN instr(p.type, '(') > 0 THEN substr(p.type, 1, instr(p.type, '(') - 1) ELSE p.type END))";

        private static readonly string TablesView =
            "(SELECT m.name COLLATE NOCASE AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master AS m " +
            "WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite\\_%' ESCAPE '\\')";

        /// <summary>
        /// This stands in for INFORMATION_SCHEMA.COLUMNS with six columns only, none of them for
        /// length. DATA_TYPE is the declared type, lower-cased and cut at "(", so "NVarChar(100)"
        /// gives "nvarchar" and "INTEGER" gives "int". ORDINAL_POSITION is SQLite's 0-based cid
        /// plus one.
        /// </summary>
        private static readonly string ColumnsView =
            "(SELECT m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME, " +
            "CASE " + TypeName + " WHEN 'integer' THEN 'int' ELSE " + TypeName + " END AS DATA_TYPE, " +
            "p.cid + 1 AS ORDINAL_POSITION, CASE p.\"notnull\" WHEN 0 THEN 'YES' ELSE 'NO' END AS IS_NULLABLE, " +
            "p.dflt_value AS COLUMN_DEFAULT FROM sqlite_master AS m JOIN pragma_table_info(m.name) AS p " +
            "WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite\\_%' ESCAPE '\\')";

        /// <summary>
        /// The seed and increment are matched and then dropped: "Id int IDENTITY(100,5) PRIMARY
        /// KEY" becomes "Id INTEGER PRIMARY KEY AUTOINCREMENT", which numbers from 1 in steps of 1,
        /// unlike SQL CE. An IDENTITY column that is not declared as the key becomes the primary
        /// key anyway.
        /// </summary>
        private static readonly Regex Identity = new Regex(
            @"(?<type>\b(?:int|integer|bigint)\s+)?IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(?<pk>\s*PRIMARY\s+KEY)?",
            RegexOptions.IgnoreCase);

        private static readonly Regex InformationSchema = new Regex(
            @"\bINFORMATION_SCHEMA\s*\.\s*(?<view>TABLES|COLUMNS)\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// The SQLite text of a statement; each "?" outside literals and quoted names becomes a named
        /// placeholder (@p0, @p1, ... in order), whose count is returned.
        /// </summary>
        public static string Translate(string sql, out int positional)
        {
            // Quoted runs ('...', "..." and [...]) are copied untouched, and only the text between
            // them goes through TranslatePlain, so a "?" or INFORMATION_SCHEMA inside them is left
            // as it is. Example: "SELECT * FROM [t?] WHERE a = ? AND b = 'x?'" gives "SELECT *
            // FROM [t?] WHERE a = @p0 AND b = 'x?'" with positional set to 1.
            positional = 0;
            var result = new StringBuilder();
            var plain = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '[' || c == '"')
                {
                    result.Append(TranslatePlain(plain.ToString()));
                    plain.Clear();
                    char close = c == '[' ? ']' : c;
                    int end = i + 1;
                    while (end < sql.Length)
                    {
                        if (sql[end] == close)
                        {
                            // A doubled quote or apostrophe inside its own run is an escaped one
                            // and does not end the run. Brackets have no such escape here, so the
                            // first "]" closes a bracketed name.
                            if (close != ']' && end + 1 < sql.Length && sql[end + 1] == close)
                            {
                                end += 2;
                                continue;
                            }
                            break;
                        }
                        end++;
                    }
                    // An unclosed quote leaves end at the text's length. Clamping it copies the
                    // rest of the text as one quoted run.
                    end = Math.Min(end, sql.Length - 1);
                    result.Append(sql, i, end - i + 1);
                    i = end + 1;
                    continue;
                }
                if (c == '?')
                {
                    plain.Append("@p").Append(positional++);
                    i++;
                    continue;
                }
                plain.Append(c);
                i++;
            }
            result.Append(TranslatePlain(plain.ToString()));
            return result.ToString();
        }

        private static string TranslatePlain(string text)
        {
            text = InformationSchema.Replace(text, m =>
                m.Groups["view"].Value.Equals("TABLES", StringComparison.OrdinalIgnoreCase) ? TablesView : ColumnsView);
            // SQLite numbers rows itself only in an INTEGER PRIMARY KEY column.
            text = Identity.Replace(text, "INTEGER PRIMARY KEY AUTOINCREMENT");
            return text;
        }

        /// <summary>The SQLite connection string of a SQL CE one: its Data Source is the file.</summary>
        public static string ToSqlite(string connectionString)
        {
            // Only the file path is kept. SQL CE options such as Password or Max Database Size are
            // dropped, so the SQLite file is neither encrypted nor size-limited.
            return string.Format("Data Source={0};Version=3;", GetDataSource(connectionString));
        }

        /// <summary>
        /// This takes the first Data Source (or DataSource) key and strips quote marks from both
        /// ends. A string without that key gives an empty path, which CreateDatabase turns into an
        /// ArgumentException.
        /// </summary>
        public static string GetDataSource(string connectionString)
        {
            foreach (var part in (connectionString ?? string.Empty).Split(';'))
            {
                var pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2)
                {
                    var key = pair[0].Trim();
                    if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase) ||
                        key.Equals("DataSource", StringComparison.OrdinalIgnoreCase))
                        return pair[1].Trim().Trim('"', '\'');
                }
            }
            return string.Empty;
        }
    }

    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>Creates database files.</summary>
    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine()
        {
        }

        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString;
        }

        public string LocalConnectionString { get; set; }

        /// <summary>Creates the empty database file; an existing file is an error, as in SQL CE.</summary>
        public void CreateDatabase()
        {
            var path = SqlCeDialect.GetDataSource(LocalConnectionString);
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("The connection string names no Data Source.");
            if (File.Exists(path))
                throw new SqlCeException(string.Format("The database file already exists: {0}", path), null);
            // Opening a SQLite connection on a missing file creates the file empty, and that is
            // all that database creation amounts to here.
            using (var connection = new SqliteConnection(SqlCeDialect.ToSqlite(LocalConnectionString)))
                connection.Open();
        }

        public void Dispose()
        {
        }
    }

    public sealed class SqlCeConnection : DbConnection
    {
        private readonly SqliteConnection _inner = new SqliteConnection();
        private string _connectionString;

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        internal SqliteConnection Inner
        {
            get { return _inner; }
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                _inner.ConnectionString = SqlCeDialect.ToSqlite(value);
            }
        }

        /// <summary>The database file: the "Data Source" of the connection string.</summary>
        public override string Database
        {
            get { return SqlCeDialect.GetDataSource(_connectionString); }
        }

        public override string DataSource
        {
            get { return Database; }
        }

        public override string ServerVersion
        {
            // This is a fixed string, whereas a real SqlCeConnection reports the version of the
            // engine in use.
            get { return "4.0.8876.1"; }
        }

        public override ConnectionState State
        {
            get { return _inner.State; }
        }

        /// <summary>Opens an existing file (SQL CE does not create one on open).</summary>
        public override void Open()
        {
            if (!File.Exists(Database))
                throw new SqlCeException(string.Format("The database file cannot be found: {0}", Database), null);
            _inner.Open();
        }

        public override void Close()
        {
            _inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("SQL Server Compact has one database per file.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The isolation level is ignored and SQLite's default transaction is begun. SQL CE, by
            // contrast, honours levels such as RepeatableRead and Serializable.
            return new SqlCeTransaction(this, _inner.BeginTransaction());
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return (SqlCeTransaction)BeginDbTransaction(IsolationLevel.ReadCommitted);
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection _connection;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        internal SqliteTransaction Inner { get; private set; }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();
        private SqlCeConnection _connection;
        private SqlCeTransaction _transaction;

        public SqlCeCommand()
        {
            UpdatedRowSource = UpdateRowSource.Both;
            CommandType = CommandType.Text;
        }

        public SqlCeCommand(string commandText) : this()
        {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this(commandText)
        {
            _connection = connection;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (SqlCeConnection)value; }
        }

        public new SqlCeParameterCollection Parameters
        {
            get { return _parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set { _transaction = (SqlCeTransaction)value; }
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        public new SqlCeParameter CreateParameter()
        {
            return new SqlCeParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        /// <summary>
        /// The SQLite command of this one: the text translated, positional parameters bound in order,
        /// named ones by name.
        /// </summary>
        private SqliteCommand CreateSqliteCommand()
        {
            if (_connection == null)
                throw new InvalidOperationException("The command has no connection.");
            if (_connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
            int positional;
            var command = new SqliteCommand(SqlCeDialect.Translate(CommandText ?? string.Empty, out positional), _connection.Inner);
            if (_transaction != null)
                command.Transaction = _transaction.Inner;
            // When the text contains any "?", binding is by position: placeholder @pN takes
            // Parameters[N] whatever its name, and parameters beyond the count are not bound. A
            // query with two "?" and only one parameter throws.
            if (positional > 0)
            {
                if (_parameters.Count < positional)
                    throw new InvalidOperationException(string.Format("The command has {0} placeholders but {1} parameters.", positional, _parameters.Count));
                for (int i = 0; i < positional; i++)
                    command.Parameters.Add(new SqliteParameter("@p" + i, ToSqliteValue(_parameters[i].Value)));
            }
            else
            {
                // Without any "?", each parameter is bound by name, with "@" added when no SQLite
                // prefix is present, so "Id" and "@Id" both bind to @Id. SqlDbType, Size and
                // Direction are not passed on; only Value is.
                foreach (SqlCeParameter parameter in _parameters)
                {
                    var name = parameter.ParameterName ?? string.Empty;
                    if (!name.StartsWith("@") && !name.StartsWith(":") && !name.StartsWith("$"))
                        name = "@" + name;
                    command.Parameters.Add(new SqliteParameter(name, ToSqliteValue(parameter.Value)));
                }
            }
            return command;
        }

        private static object ToSqliteValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Enum)
                return Convert.ToInt64(value);
            return value;
        }

        /// <summary>
        /// The SQLite message and exception are carried over, but SQL CE's native error numbers and
        /// error collection are not filled in.
        /// </summary>
        private static Exception Wrap(SqliteException e)
        {
            return new SqlCeException(e.Message, e);
        }

        public override int ExecuteNonQuery()
        {
            using (var command = CreateSqliteCommand())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw Wrap(e);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (var command = CreateSqliteCommand())
            {
                try
                {
                    return command.ExecuteScalar();
                }
                catch (SqliteException e)
                {
                    throw Wrap(e);
                }
            }
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior)
        {
            var command = CreateSqliteCommand();
            try
            {
                // The reader takes over the SQLite command and disposes of it on Close. The
                // command is disposed here only when reading fails to start.
                return new SqlCeDataReader(command, command.ExecuteReader(behavior));
            }
            catch (SqliteException e)
            {
                command.Dispose();
                throw Wrap(e);
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        private string _parameterName = string.Empty;
        private string _sourceColumn = string.Empty;
        private SqlDbType _sqlDbType = SqlDbType.NVarChar;

        public SqlCeParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public SqlCeParameter(string name, SqlDbType dataType) : this()
        {
            ParameterName = name;
            SqlDbType = dataType;
        }

        public SqlCeParameter(string name, object value) : this()
        {
            ParameterName = name;
            Value = value;
        }

        public SqlDbType SqlDbType
        {
            get { return _sqlDbType; }
            set { _sqlDbType = value; }
        }

        public override DbType DbType
        {
            get
            {
                switch (_sqlDbType)
                {
                    case SqlDbType.BigInt: return DbType.Int64;
                    case SqlDbType.Int: return DbType.Int32;
                    case SqlDbType.SmallInt: return DbType.Int16;
                    case SqlDbType.TinyInt: return DbType.Byte;
                    case SqlDbType.Bit: return DbType.Boolean;
                    case SqlDbType.Float: return DbType.Double;
                    case SqlDbType.Real: return DbType.Single;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money: return DbType.Decimal;
                    case SqlDbType.Date:
                    case SqlDbType.DateTime: return DbType.DateTime;
                    case SqlDbType.Binary:
                    case SqlDbType.VarBinary:
                    case SqlDbType.Image: return DbType.Binary;
                    case SqlDbType.UniqueIdentifier: return DbType.Guid;
                    default: return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Int64: _sqlDbType = SqlDbType.BigInt; break;
                    case DbType.Int32: _sqlDbType = SqlDbType.Int; break;
                    case DbType.Int16: _sqlDbType = SqlDbType.SmallInt; break;
                    case DbType.Byte: _sqlDbType = SqlDbType.TinyInt; break;
                    case DbType.Boolean: _sqlDbType = SqlDbType.Bit; break;
                    case DbType.Double: _sqlDbType = SqlDbType.Float; break;
                    case DbType.Single: _sqlDbType = SqlDbType.Real; break;
                    case DbType.Decimal: _sqlDbType = SqlDbType.Decimal; break;
                    case DbType.DateTime: _sqlDbType = SqlDbType.DateTime; break;
                    case DbType.Binary: _sqlDbType = SqlDbType.Image; break;
                    case DbType.Guid: _sqlDbType = SqlDbType.UniqueIdentifier; break;
                    default: _sqlDbType = SqlDbType.NText; break;
                }
            }
        }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value ?? string.Empty; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return _sourceColumn; }
            set { _sourceColumn = value ?? string.Empty; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            _sqlDbType = SqlDbType.NVarChar;
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> _items = new List<SqlCeParameter>();
        private readonly object _syncRoot = new object();

        public new SqlCeParameter this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public new SqlCeParameter this[string parameterName]
        {
            get { return _items[IndexOf(parameterName)]; }
            set { _items[IndexOf(parameterName)] = value; }
        }

        public SqlCeParameter Add(SqlCeParameter parameter)
        {
            _items.Add(parameter);
            return parameter;
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public override int Add(object value)
        {
            _items.Add((SqlCeParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values)
                Add(value);
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return _items.Contains(value as SqlCeParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return _items.IndexOf(value as SqlCeParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            _items.Insert(index, (SqlCeParameter)value);
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public override void Remove(object value)
        {
            _items.Remove(value as SqlCeParameter);
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            _items.RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return _items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return _items[IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _items[index] = (SqlCeParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            _items[IndexOf(parameterName)] = (SqlCeParameter)value;
        }

        public override object SyncRoot
        {
            get { return _syncRoot; }
        }
    }

    /// <summary>
    /// The rows SQLite returns. A column SQLite numbers itself (declared INTEGER, from an IDENTITY
    /// column) reads as int, as SQL CE's identity columns do.
    /// </summary>
    public class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteCommand _command;
        private readonly SqliteDataReader _inner;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader inner)
        {
            _command = command;
            _inner = inner;
        }

        /// <summary>
        /// This goes by the declared type name alone, so any column declared INTEGER is treated as
        /// an identity, whether or not it came from an IDENTITY column.
        /// </summary>
        private bool IsIdentity(int ordinal)
        {
            return string.Equals(_inner.GetDataTypeName(ordinal), "INTEGER", StringComparison.OrdinalIgnoreCase);
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override int Depth
        {
            get { return _inner.Depth; }
        }

        public override int FieldCount
        {
            get { return _inner.FieldCount; }
        }

        public override bool HasRows
        {
            get { return _inner.HasRows; }
        }

        public override bool IsClosed
        {
            get { return _inner.IsClosed; }
        }

        public override int RecordsAffected
        {
            get { return _inner.RecordsAffected; }
        }

        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return IsIdentity(ordinal) ? "int" : _inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return _inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override Type GetFieldType(int ordinal) { return IsIdentity(ordinal) ? typeof(int) : _inner.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return _inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }

        public override object GetValue(int ordinal)
        {
            var value = _inner.GetValue(ordinal);
            // SQLite hands integers back as Int64, and these are narrowed to int so that they read
            // the way SQL CE's int identity values do.
            if (value is long && IsIdentity(ordinal))
                return (int)(long)value;
            return value;
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }

        public override bool NextResult() { return _inner.NextResult(); }

        public override bool Read() { return _inner.Read(); }

        /// <summary>
        /// DataType is set to int for INTEGER columns so that
        /// SqlCeCommandBuilder.ApplyParameterInfo, which reads that column from these rows, types
        /// their parameters as Int32.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            var schema = _inner.GetSchemaTable();
            if (schema != null && schema.Columns.Contains("DataType"))
                for (int i = 0; i < schema.Rows.Count && i < FieldCount; i++)
                    if (IsIdentity(i))
                        schema.Rows[i]["DataType"] = typeof(int);
            return schema;
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        public override void Close()
        {
            _inner.Close();
            _command.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter()
        {
        }

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
            : this(new SqlCeCommand(selectCommandText, selectConnection))
        {
        }

        public SqlCeDataAdapter(string selectCommandText, string selectConnectionString)
            : this(selectCommandText, new SqlCeConnection(selectConnectionString))
        {
        }

        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            var handler = RowUpdating;
            if (handler != null)
                handler(this, value);
        }

        public new SqlCeCommand SelectCommand
        {
            get { return (SqlCeCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new SqlCeCommand InsertCommand
        {
            get { return (SqlCeCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new SqlCeCommand UpdateCommand
        {
            get { return (SqlCeCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new SqlCeCommand DeleteCommand
        {
            get { return (SqlCeCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }
    }

    /// <summary>Builds the insert, update and delete commands of an adapter from its select.</summary>
    public sealed class SqlCeCommandBuilder : DbCommandBuilder
    {
        public SqlCeCommandBuilder()
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
        }

        public SqlCeCommandBuilder(SqlCeDataAdapter adapter) : this()
        {
            DataAdapter = adapter;
        }

        public new SqlCeCommand GetInsertCommand()
        {
            return (SqlCeCommand)base.GetInsertCommand();
        }

        public new SqlCeCommand GetUpdateCommand()
        {
            return (SqlCeCommand)base.GetUpdateCommand();
        }

        public new SqlCeCommand GetDeleteCommand()
        {
            return (SqlCeCommand)base.GetDeleteCommand();
        }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            var type = row["DataType"] as Type;
            if (type != null)
                ((SqlCeParameter)parameter).DbType = GetDbType(type);
        }

        private static DbType GetDbType(Type type)
        {
            if (type == typeof(int)) return DbType.Int32;
            if (type == typeof(long)) return DbType.Int64;
            if (type == typeof(short)) return DbType.Int16;
            if (type == typeof(bool)) return DbType.Boolean;
            if (type == typeof(double)) return DbType.Double;
            if (type == typeof(float)) return DbType.Single;
            if (type == typeof(decimal)) return DbType.Decimal;
            if (type == typeof(DateTime)) return DbType.DateTime;
            if (type == typeof(byte[])) return DbType.Binary;
            if (type == typeof(Guid)) return DbType.Guid;
            return DbType.String;
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "@p" + parameterOrdinal;
        }

        protected override string GetParameterName(string parameterName)
        {
            return "@" + parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return "@p" + parameterOrdinal;
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            var ceAdapter = (SqlCeDataAdapter)adapter;
            if (ceAdapter == DataAdapter)
                ceAdapter.RowUpdating -= OnRowUpdating;
            else
                ceAdapter.RowUpdating += OnRowUpdating;
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }
}
