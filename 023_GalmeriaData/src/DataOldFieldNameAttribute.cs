/*
 * Attributes that record an earlier name of a property. The abstract base stores the name passed
 * to its constructor in the read-only OldName. Four sealed subclasses each mark a different kind
 * of old name, so reading code can look up one kind by its attribute type. Each subclass is
 * allowed once per property and is inherited by overriding properties. The primitive-table variant
 * also stores a table name and a field name.
 */
using System;

namespace Galmeria.Data
{
    public abstract class DataOldFieldNameAttributeBase : Attribute
    {
        /// <summary>
        /// Protected, so only a derived kind can be created. The name is stored as given, including
        /// null or an empty string.
        /// </summary>
        protected DataOldFieldNameAttributeBase(string oldName)
        {
            OldName = oldName;
        }

        public string OldName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldKccFieldNameAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldKccFieldNameAttribute(string oldName) : base(oldName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldDbSortFieldNameAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldDbSortFieldNameAttribute(string oldName) : base(oldName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldImageFieldNameAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldImageFieldNameAttribute(string oldName) : base(oldName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldPrimitiveTableFieldNameAttribute : DataOldFieldNameAttributeBase
    {
        /// <summary>
        /// The old name goes to the base, then the table name and field name are stored, and none
        /// of them is checked.
        /// </summary>
        public DataOldPrimitiveTableFieldNameAttribute(string oldName, string tableName, string primitiveTableField) : base(oldName)
        {
            TableName = tableName;
            PrimitiveTableField = primitiveTableField;
        }

        public string TableName { get; private set; }
        public string PrimitiveTableField { get; private set; }
    }
}
