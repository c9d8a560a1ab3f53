// Stand-in for Microsoft SQL Server Compact 4.0's System.Data.SqlServerCe.dll (no package can be had here):
// connection, command and data reader. Only the members the Studio line calls; no SQL is run.
using System;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        /// <summary>The database file: the "Data Source" of the connection string.</summary>
        public string Database
        {
            get
            {
                foreach (var part in (ConnectionString ?? string.Empty).Split(';'))
                {
                    var pair = part.Split(new[] { '=' }, 2);
                    if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                        return pair[1].Trim();
                }
                return string.Empty;
            }
        }

        public void Dispose()
        {
        }
    }

    public class SqlCeCommand : IDisposable
    {
        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public SqlCeConnection Connection { get; set; }

        public int ExecuteNonQuery()
        {
            throw NotAvailable();
        }

        public SqlCeDataReader ExecuteReader()
        {
            throw NotAvailable();
        }

        public void Dispose()
        {
        }

        internal static NotSupportedException NotAvailable()
        {
            return new NotSupportedException("SQL Server Compact is not available on this machine.");
        }
    }

    public class SqlCeDataReader : IDisposable
    {
        private SqlCeDataReader()
        {
        }

        public object this[int ordinal]
        {
            get { throw SqlCeCommand.NotAvailable(); }
        }

        public bool Read()
        {
            throw SqlCeCommand.NotAvailable();
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }
}
