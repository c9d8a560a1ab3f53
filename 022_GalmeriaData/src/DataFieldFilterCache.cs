using System;
using System.Collections.Generic;

namespace Galmeria.Data
{
    /// <summary>
    /// The filter fields of each class ([DataFieldPrimitive(AllowFilter = true)] properties and
    /// the parent fields that pass their filters on), kept under the class that declares them; a
    /// class's filters are its own and those of its base classes.
    /// </summary>
    internal static class DataFieldFilterCache
    {
        private static readonly Dictionary<Type, List<DataFieldFilter>> _filters = new Dictionary<Type, List<DataFieldFilter>>();

        public static void AddFilterProp(Type type, DataFieldFilter filter)
        {
            lock (_filters)
            {
                List<DataFieldFilter> list;
                if (!_filters.TryGetValue(type, out list))
                {
                    list = new List<DataFieldFilter>();
                    _filters.Add(type, list);
                }
                if (!list.Contains(filter))
                    list.Add(filter);
            }
        }

        /// <summary>A new list: the base classes' filters first.</summary>
        public static List<DataFieldFilter> GetFilterProps(Type type)
        {
            var types = new List<Type>();
            for (var t = type; t != null; t = t.BaseType)
                types.Insert(0, t);
            var result = new List<DataFieldFilter>();
            lock (_filters)
            {
                foreach (var t in types)
                {
                    List<DataFieldFilter> list;
                    if (_filters.TryGetValue(t, out list))
                        result.AddRange(list);
                }
            }
            return result;
        }
    }
}
