/*
 * Caches the data layer's reflection look-ups in three static dictionaries so each member or
 * attribute set is resolved once. Each dictionary is locked on itself while it is read and filled.
 * A miss is cached too, including a null result when the member doesn't exist, so repeated calls
 * for an absent name don't reflect again. GetMainField does no caching: it scans the data type's
 * primitive fields on every call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Galmeria.Data
{
    /// <summary>
    /// Reflection look-ups of the data layer, cached per type and name: a type's properties and
    /// methods by name, the database-serialization attributes of a property, a table's main field.
    /// </summary>
    internal static class ReflectionHelper
    {
        /// <summary>
        /// Keyed by the pair of type and name; the struct's default equality compares both, so the
        /// same name on two types gets two entries.
        /// </summary>
        private static readonly Dictionary<KeyValuePair<Type, string>, PropertyInfo> _properties = new Dictionary<KeyValuePair<Type, string>, PropertyInfo>();
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> _methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        private static readonly Dictionary<PropertyInfo, DatabaseSerializableAttribute[]> _attributes = new Dictionary<PropertyInfo, DatabaseSerializableAttribute[]>();

        public static PropertyInfo GetCachedProperty(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            lock (_properties)
            {
                PropertyInfo property;
                if (!_properties.TryGetValue(key, out property))
                {
                    // A name with no public property yields null, and that null is stored and
                    // returned from then on.
                    property = type.GetProperty(name);
                    _properties.Add(key, property);
                }
                return property;
            }
        }

        public static MethodInfo GetCachedMethod(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            lock (_methods)
            {
                MethodInfo method;
                if (!_methods.TryGetValue(key, out method))
                {
                    // When the name has several overloads, GetMethod throws
                    // AmbiguousMatchException, nothing is added, and every later call throws
                    // again.
                    method = type.GetMethod(name);
                    _methods.Add(key, method);
                }
                return method;
            }
        }

        /// <summary>The property's DatabaseSerializable attributes (inherited ones too); empty when none.</summary>
        public static DatabaseSerializableAttribute[] GetDatabaseSerializableAttribute(PropertyInfo property)
        {
            lock (_attributes)
            {
                DatabaseSerializableAttribute[] attributes;
                if (!_attributes.TryGetValue(property, out attributes))
                {
                    // With inherit true, Attribute.GetCustomAttributes also searches the base
                    // declarations of an overridden property.
                    attributes = (DatabaseSerializableAttribute[])Attribute.GetCustomAttributes(property, typeof(DatabaseSerializableAttribute), true);
                    _attributes.Add(property, attributes);
                }
                return attributes;
            }
        }

        /// <summary>The field that names the table's objects (Main); null when it has none.</summary>
        public static IDataFieldPrimitive GetMainField(IDataType dataType)
        {
            if (dataType == null)
                return null;
            // When several fields are marked Main, the first in DataFieldsPrimitive order is
            // returned.
            foreach (IDataFieldPrimitive field in dataType.DataFieldsPrimitive)
                if (field.Main)
                    return field;
            return null;
        }
    }
}
