/*
 * Finds every non-abstract IDbObject type in the loaded assemblies that carry
 * DataAssemblyAttribute, then has a fresh instance of each pass itself to SetEmptyObject. The type
 * list is built on the first refresh and reused after that, so assemblies loaded later are not
 * scanned.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Galmeria.Data
{
    public class DbEmptyObjectManager
    {
        private static List<Type> _dbTypes;

        public static void RefreshEmptyObjects()
        {
            if (DbTypes == null) LoadTypes();

            foreach (Type type in DbTypes)
            {
                if (type.IsAbstract) continue;
                // CreateInstance by full name needs a public parameterless constructor.
                IDbObject obj = type.Assembly.CreateInstance(type.FullName) as IDbObject;
                obj.SetEmptyObject(obj);
            }
        }

        private static void LoadTypes()
        {
            _dbTypes = new List<Type>();
            foreach (Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
            {
                object[] attrs = ass.GetCustomAttributes(typeof(DataAssemblyAttribute), false);
                if (attrs.Length == 0) continue;

                LoadAssembly(ass);
            }
        }

        static void LoadAssembly(Assembly ass)
        {
            Type[] types;
            try
            {
                // If loading fails, ex.Types holds null for each type that could not be loaded,
                // which is why nulls are skipped below.
                types = ass.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Under Mono there is no WPF: the types built on it can't load, the others come back.
                types = ex.Types;
            }
            foreach (Type type in types)
            {
                if (type == null) continue;
                try
                {
                    if (!typeof(IDbObject).IsAssignableFrom(type)) continue;
                }
                catch (TypeLoadException)
                {
                    // (a type holding a WPF control, which Mono can't load either)
                    continue;
                }
                DbTypes.Add(type);
            }
        }

        public static List<Type> DbTypes
        {
            get { return _dbTypes; }
        }
    }
}
