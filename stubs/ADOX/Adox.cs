// Stand-in for the ADOX COM interop (Interop.ADOX): only the members the database converter (027) calls.
// Reading a catalog needs the Jet OLEDB provider, which runs only on Windows: connecting a catalog
// says so. Tables, columns and their properties are plain in-memory objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ADOX
{
    /// <summary>The ADO data types of a column (the values the converter maps).</summary>
    public enum DataTypeEnum
    {
        adEmpty = 0,
        adSmallInt = 2,
        adInteger = 3,
        adSingle = 4,
        adDouble = 5,
        adCurrency = 6,
        adDate = 7,
        adBoolean = 11,
        adUnsignedTinyInt = 17,
        adGUID = 72,
        adWChar = 130,
        adNumeric = 131,
        adVarWChar = 202,
        adLongVarWChar = 203,
        adVarBinary = 204,
        adLongVarBinary = 205
    }

    public class Property
    {
        public Property(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    /// <summary>A column's provider properties by name; a name it does not hold gives null.</summary>
    public class Properties : IEnumerable
    {
        private readonly List<Property> _items = new List<Property>();

        public Property this[object item]
        {
            get { return _items.Find(p => string.Equals(p.Name, Convert.ToString(item), StringComparison.OrdinalIgnoreCase)); }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public void Append(string name, object value)
        {
            _items.Add(new Property(name, value));
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Column
    {
        public Column()
        {
            Properties = new Properties();
        }

        public string Name { get; set; }

        public DataTypeEnum Type { get; set; }

        public Properties Properties { get; private set; }
    }

    public class Columns : IEnumerable
    {
        private readonly List<Column> _items = new List<Column>();

        public int Count
        {
            get { return _items.Count; }
        }

        public void Append(Column column)
        {
            _items.Add(column);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Table
    {
        public Table()
        {
            Columns = new Columns();
        }

        public string Name { get; set; }

        public Columns Columns { get; private set; }
    }

    public class Tables : IEnumerable
    {
        private readonly List<Table> _items = new List<Table>();

        public int Count
        {
            get { return _items.Count; }
        }

        public void Append(Table table)
        {
            _items.Add(table);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Catalog
    {
        public Catalog()
        {
            Tables = new Tables();
        }

        public Tables Tables { get; private set; }

        /// <summary>
        /// Connects the catalog to a database. The converter's sources are Jet (.mdb) databases, which only the
        /// Jet OLEDB provider on Windows can read.
        /// </summary>
        public void let_ActiveConnection(object connection)
        {
            throw new NotSupportedException(string.Format(
                "ADOX needs the Jet OLEDB provider (Windows) to read the catalog of {0}.", connection));
        }
    }
}
