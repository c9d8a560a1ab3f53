/*
 * A static registry of SerializableItemType entries shared by all callers, keyed by their Object
 * type and searchable by type or by name.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;

namespace Galmeria.Studio.Reflection
{
    public class SerializableItemTypeCache
    {
        private static readonly Dictionary<Type, SerializableItemType> _serializableTypes = new Dictionary<Type, SerializableItemType>();
        private static Dictionary<Type, SerializableItemType> SerializableTypes { get { return _serializableTypes; } }
        public static void Add(SerializableItemType serializableItemType)
        {
            // Dictionary.Add throws ArgumentException when the same type is registered twice.
            _serializableTypes.Add(serializableItemType.Object, serializableItemType);
        }

        /// <summary>
        /// Linear scan returning the first entry in enumeration order whose Name matches exactly,
        /// or null.
        /// </summary>
        public static SerializableItemType GetKitItemType(string name)
        {
            foreach (var item in SerializableTypes)
            {
                if (item.Value.Name == name)
                {
                    return item.Value;
                }
            }
            return null;
        }


        public static SerializableItemType GetKitItemType(Type type)
        {
            SerializableItemType res = null;
            // TryGetValue leaves res null for an unregistered type.
            SerializableTypes.TryGetValue(type, out res);
            return res;
        }


    }
}
