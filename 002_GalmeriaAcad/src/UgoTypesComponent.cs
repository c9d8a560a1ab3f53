/*
 * Keeps a registry that maps integer ids to types, held in a SortedDictionary so that enumeration
 * follows ascending id order. AddType registers each id once. Lookups by id go straight to the
 * dictionary, while reverse lookups by type or by name step through keys and values together.
 * Display text comes from type attributes resolved through the resource extractor, and falls back
 * to the type's simple name.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.Kit;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;

#endregion

namespace Galmeria.Acad
{
    public class UgoTypesComponent : CwComponent, IUgoTypes
    {
        [NotCheckedFieldOrPropCwComponent]
        private readonly SortedDictionary<int, Type> _typeTable = new SortedDictionary<int, Type>();
        /// <summary>
        /// A duplicate id throws ArgumentException. The same Type may still be registered under
        /// several ids, and the reverse lookups then return the smallest of them.
        /// </summary>
        public void AddType(int id, Type type)
        {
            if (_typeTable.ContainsKey(id))
            {
                throw new ArgumentException("Type with id=" + id + " already exists");
            }
            _typeTable.Add(id, type);
        }

        public void PrintAllUgoRegisteredTypes()
        {
            foreach (Type type in _typeTable.Values)
            {
                string s = GetTypeName(type);
                ToolwareModule.AcadConsolePrint(s + "\n");
            }
        }

        public int GetTypeCount()
        {
            return _typeTable.Count;
        }

        public IEnumerable GetTypes()
        {
            return _typeTable.Values;
        }

        public IEnumerable GetTypeIds()
        {
            return _typeTable.Keys;
        }

        /// <summary>
        /// Only the simple name is used, so types with equal names in different namespaces match
        /// the same name in GetTypeId(string), which returns the lower id.
        /// </summary>
        public string GetTypeName(Type type)
        {
            return type.Name;
        }
        public string GetTypeText(Type type)
        {
            // UgoTypeAttribute takes priority, and Reflection.TypeAttribute is checked only when
            // none is present. In either case only the first attribute is read.
            var attrs = (UgoTypeAttribute[])type.GetCustomAttributes(typeof(UgoTypeAttribute), true);
            if (attrs.Length == 0)
            {
                var attrsnew = (Reflection.TypeAttribute[])type.GetCustomAttributes(typeof(Reflection.TypeAttribute), true);

                if (attrsnew.Length == 0)
                {
                    // With no attribute of either kind the result is an empty string. An attribute
                    // whose text extracts to null or empty gives type.Name instead.
                    return "";
                }
                var typeAttribute = attrsnew[0];
                var s = Reflection.ResourceExtractor.ExtractString(typeAttribute.Text);
                if (!string.IsNullOrEmpty(s))
                {
                    return s;
                }
                return type.Name;
            }
            if (!string.IsNullOrEmpty(Reflection.ResourceExtractor.ExtractString(attrs[0].Text)))
            {
                return Reflection.ResourceExtractor.ExtractString(attrs[0].Text);
            }
            return type.Name;
        }

        public bool ContainsTypeId(int id)
        {
            return _typeTable.ContainsKey(id);
        }

        public Type GetTypeById(int id)
        {
            if (!_typeTable.ContainsKey(id))
            {
                throw new ArgumentException("Type with id=" + id + " not found");
            }
            return _typeTable[id];
        }

        public int GetTypeId(Type type)
        {
            // A sorted dictionary enumerates Keys and Values in the same order, so advancing both
            // enumerators together pairs each id with its type in a linear search. For example,
            // {3: A, 7: B} searched for B returns 7.
            IEnumerator idEn = _typeTable.Keys.GetEnumerator();
            IEnumerator typeEn = _typeTable.Values.GetEnumerator();
            while (idEn.MoveNext() && typeEn.MoveNext())
            {
                if ((Type)typeEn.Current == type)
                {
                    return (int)idEn.Current;
                }
            }
            throw new ArgumentException("Type " + type.Name + " not found");
        }

        public int GetTypeId(string name)
        {
            IEnumerator idEn = _typeTable.Keys.GetEnumerator();
            IEnumerator typeEn = _typeTable.Values.GetEnumerator();

            while (idEn.MoveNext() && typeEn.MoveNext())
            {
                if (GetTypeName(typeEn.Current as Type) == name)
                {
                    return (int)idEn.Current;
                }
            }
            throw new ArgumentException("Type " + name + " not found");
        }

        /// <summary>
        /// An unknown id throws ArgumentException from GetTypeById rather than returning null.
        /// </summary>
        public string GetTypeName(int typeId)
        {
            return GetTypeName(GetTypeById(typeId));
        }
    }
}
