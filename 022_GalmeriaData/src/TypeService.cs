/*
 * Keeps a list of added types and answers whether a given type was added. Duplicates are kept, and
 * each check scans the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.Data
{
    public class TypeService
    {
        List<Type> _types = new List<Type>();

        public void Add(Type type)
        {
            _types.Add(type);
        }

        public bool IsNeedBuildDataObject(Type type)
        {
            return _types.Contains(type);
        }
    }
}
