/*
 * Holds one named filter: a type id, the Type it targets and a filter string, with ColumnInfo
 * mapping three of them to columns. FilterObject turns it into a DataTypeFilter, and ToString
 * shows the name.
 */
using System;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    public class DbUgoFilter
    {
        private string _name;
        private int _typeId;
        private Type _filterType;
        private string _filterStr = string.Empty;

        public DbUgoFilter()
        {
            
        }
        public DbUgoFilter(string filterName)
        {
            Name = filterName;
        }

        [ColumnInfo(Name = "Name")]
        public string Name
        {
            get
            {
                // An unset name is taken from FilterStr and stored, so later FilterStr changes no
                // longer alter it.
                if (_name == null)
                    _name = FilterStr;
                return _name;
            }
            set { _name = value; }
        }
        [ColumnInfo(Name = "TypeId")]
        public int TypeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }
        [ColumnInfo(Name = "FilterStr")]
        public string FilterStr
        {
            get { return _filterStr; }
            set { _filterStr = value; }
        }

        public object FilterObject
        {
            get
            {
                // Builds a new DataTypeFilter on every read from the current values.
                return new DataTypeFilter(FilterType, Name, FilterStr);
            }
        }

        public Type FilterType
        {
            get { return _filterType; }
            set { _filterType = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
