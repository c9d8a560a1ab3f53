using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlServerCe;
using System.Data;
using Galmeria.Utils;
using System.Xml.XPath;
using System.Diagnostics;

namespace Galmeria.Data
{
    public class CeCatalog
    {
        public List<CeTable> Tables { get; private set; }

        public void AppendTable(CeTable newCeTable, SqlCeConnection connection)
        {
            if (newCeTable.Columns.Count < 1)
                return;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Create Table [{0}] (", newCeTable.Name);
            for (int i = 0; i < newCeTable.Columns.Count; i++)
            {
                CeColumn column = newCeTable.Columns[i];
                sb.AppendFormat("[{0}]", column.Name);
                sb.Append(" ");
                sb.Append(column.GetColumnType());
                sb.Append(" ");
                sb.Append(column.GetIdentity());
                sb.Append(" ");
                sb.Append(column.GetIsPrimaryKey());
                sb.Append(" ");
                sb.Append(column.GetDefault());
                sb.Append(" ");
                sb.Append(column.GetNullable());
                sb.Append(" ");
                if (i != (newCeTable.Columns.Count - 1))
                    sb.Append(",");
            }
            sb.Append(")");
            SqlCeCommand tableCreate = new SqlCeCommand(sb.ToString(), connection);
            tableCreate.ExecuteNonQuery();
            Tables.Add(newCeTable);
        }

        public void Create(SqlCeConnection connection)
        {
            Tables = new List<CeTable>();
            Dictionary<string, CeTable> tableCache = new Dictionary<string, CeTable>();

            Stopwatch timer = new Stopwatch();
            timer.Start();
            using (SqlCeCommand cmd = new SqlCeCommand(string.Format("SELECT COLUMN_NAME, DATA_TYPE, TABLE_NAME FROM INFORMATION_SCHEMA.Columns"), connection))
            {
                CeTable ceTable = null;
                using (SqlCeDataReader reader = cmd.ExecuteReader())
                {
                    try
                    {
                        while (reader.Read())
                        {
                            CeColumn ceColumn = new CeColumn
                                                    {
                                                        Name = reader[0].ToString(),
                                                        Type = GetSqlType(reader[1].ToString())
                                                    };
                            String name = reader[2].ToString();
                            if (ceTable != null && name != ceTable.Name)
                                ceTable = null;
                            if (ceTable == null && !tableCache.TryGetValue(name, out ceTable))
                            {
                                ceTable = new CeTable { Name = name };
                                tableCache.Add(name, ceTable);
                            }
                            ceTable.Columns.Add(ceColumn);
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            Tables.AddRange(tableCache.Values);
            timer.Stop();
            Trace.WriteLine(string.Format("CeCatalog.Create(\"{0}\") : {1}", connection.Database, timer.Elapsed));
        }

        private SqlDbType GetSqlType(string type)
        {
            if (type.Equals("nvarchar", StringComparison.OrdinalIgnoreCase))
                return SqlDbType.NVarChar;
            if (type.Equals("ntext", StringComparison.OrdinalIgnoreCase))
                return SqlDbType.NText;
            if (type.Equals("int", StringComparison.OrdinalIgnoreCase))
                return SqlDbType.Int;
            if (type.Equals("bigint", StringComparison.OrdinalIgnoreCase))
                return SqlDbType.BigInt;
            if (type.Equals("bit", StringComparison.OrdinalIgnoreCase))
                return SqlDbType.Bit;
            if (type.Equals("float", StringComparison.OrdinalIgnoreCase))
                return SqlDbType.Float;
            if (type.Equals("image", StringComparison.OrdinalIgnoreCase))
                return SqlDbType.Image;
            throw new Exception(string.Format("SqlType={0}", type));
        }

    }

    public class CeTable
    {
        public CeTable()
        {
            Columns = new List<CeColumn>();
        }

        public string Name { get; set; }
        public List<CeColumn> Columns { get; private set; }

        public void AppendColumn(CeColumn ceColumn, SqlCeConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("ALTER TABLE [{0}] ADD [", Name);
            sb.Append(ceColumn.Name);
            sb.Append("] ");
            sb.Append(ceColumn.GetColumnType());
            sb.Append(" ");
            sb.Append(ceColumn.GetIdentity());
            sb.Append(" ");
            sb.Append(ceColumn.GetIsPrimaryKey());
            sb.Append(" ");
            sb.Append(ceColumn.GetDefault());
            sb.Append(" ");
            sb.Append(ceColumn.GetNullable());
            sb.Append(" ");
            SqlCeCommand tableAppend = new SqlCeCommand(sb.ToString(), connection);
            tableAppend.ExecuteNonQuery();
            Columns.Add(ceColumn);
        }
        public void RemoveColumn(string columnName, SqlCeConnection connection)
        {
            try
            {
                using (SqlCeCommand tableDrop = new SqlCeCommand(string.Format("ALTER TABLE [{0}] DROP COLUMN [{1}];", Name, columnName), connection))
                    tableDrop.ExecuteNonQuery();
                Columns.RemoveAll(c => c.Name == columnName);
            }
            catch (Exception )
            {
#if DEBUG
                throw;
#endif
            }
        }
    }

    public class CeColumn
    {
        private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        public SqlDbType Type { get; set; }
        public object Default { get; set; }
        public bool Nullable { get; set; }
        public bool Autoincrement { get; set; }
        public bool PrimaryKey { get; set; }

        public string GetNullable()
        {
            return string.Empty; 
        }

        public string GetDefault()
        {	
            if (Default == null)
                return string.Empty;
            if (Autoincrement)
                return string.Empty;
            string defValue = Default.ToString();
            if (Default.GetType() == typeof(bool))
                defValue = ((bool)Default) == true ? "1" : "0";
           
            if (string.IsNullOrEmpty(defValue))
                return string.Empty;
            if (Type == SqlDbType.Float)
                defValue = defValue.Replace(',', '.');
            else if (Type == SqlDbType.NVarChar || Type == SqlDbType.NText)
                defValue = string.Format("'{0}'", defValue.Replace("'", "''"));
            return Default != null ? string.Format("DEFAULT {0}", defValue) : string.Empty;
        }

        public string GetColumnType()
        {
            switch (Type)
            {
                case SqlDbType.BigInt:
                    return "bigint";
                case SqlDbType.Bit:
                    return "bit";
                case SqlDbType.Int:
                    return "int";
                case SqlDbType.NVarChar:
                    return "ntext";
                case SqlDbType.NText:
                    return "ntext";
                case SqlDbType.Float:
                    return "float";
                case SqlDbType.Image:
                    return "image";
                default:
                    throw new NotImplementedException();
            }
        }

        public string GetIdentity()
        {
            if (Autoincrement)
                return "IDENTITY (1,1)";
            return string.Empty;
        }

        public string GetIsPrimaryKey()
        {
            if (PrimaryKey)
                return "PRIMARY KEY";
            return string.Empty;
        }
    }
}
