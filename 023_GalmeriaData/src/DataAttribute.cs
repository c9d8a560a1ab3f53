/*
 * Property attributes, each allowed once per property, that hold settings as plain values. The
 * list attribute holds a relation type and an ordering flag. The child attribute holds a relation
 * type, a relation field name, a private-reference flag and an ordering flag. The serialization
 * attribute holds a storage kind and a skip flag. None of them validates or acts on its values, so
 * code that reads them through reflection gives them their meaning.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DataFieldListAttribute : PropertyAttribute
    {
        Type _relationType;

        public Type RelationType
        {
            get { return _relationType; }
            set { _relationType = value; }
        }

        bool _isOrdered;

        public bool IsOrdered
        {
            get { return _isOrdered; }
            set { _isOrdered = value; }
        }
    }

    /// <summary>
    /// Unlike DataFieldListAttribute, this attribute adds RelationField, a field name kept as a
    /// string that is never checked against RelationType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DataFieldChildAttribute : PropertyAttribute
    {
        Type _relationType;

        public Type RelationType
        {
            get { return _relationType; }
            set { _relationType = value; }
        }

        string _relationField;

        public string RelationField
        {
            get { return _relationField; }
            set { _relationField = value; }
        }

        bool _isPrivateRef;

        public bool IsPrivateRef
        {
            get { return _isPrivateRef; }
            set { _isPrivateRef = value; }
        }

        bool _isOrdered;

        public bool IsOrdered
        {
            get { return _isOrdered; }
            set { _isOrdered = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DatabaseSerializableAttribute : Galmeria.Studio.Reflection.ItemPropertySerializableAttribute
    {
        /// <summary>
        /// When PropertyType is not set, it is DbSerializablePropertyType.Primitive, the enum's
        /// first member, because the enum field starts at zero.
        /// </summary>
        DbSerializablePropertyType _propertyType;

        public DbSerializablePropertyType PropertyType
        {
            get { return _propertyType; }
            set { _propertyType = value; }
        }

        /// <summary>
        /// NotSerialize is false unless set, so a property marked with this attribute is not
        /// skipped by default.
        /// </summary>
        public bool NotSerialize { get; set; }
    }
}
