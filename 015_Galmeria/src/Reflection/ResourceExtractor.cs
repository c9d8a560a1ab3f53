/*
 * Turns a value into display text, looking enum values up in a resource table and caching one
 * ResourceManager per base name and assembly.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;
using static GalvaRio.Utils;

namespace Galmeria.Reflection
{
    public class ResourceExtractor
    {
        public static string ExtractString(object val)
        {
            Type t = val.GetType();

            if (t.IsEnum)
            {
                string path = Enum.GetName(t, val);
                try
                {
                    // For enum My.App.Color with value Red, the base name is
                    // My.App.Properties.Color, read from the enum's own assembly, and the key is
                    // "Red".
                    string resNSPath = t.Namespace + ".Properties." + t.Name;
                    var resMngr = ResourceExtractor.GetResMgr(resNSPath, t.Assembly);
                    return resMngr.GetString(path);
                }
                catch (Exception ex)
                {
                    // Any exception during lookup is reported in a message box, and the method
                    // then falls back to val.ToString().
                    string mes = String.Format("Cant load string.\nPath={0}\nAssembly={1}\nException={2}", path, t.Assembly.FullName, ex);
                    MessageBox.Show(mes);
                }
            }

            return val.ToString();
        }

        /// <summary>
        /// Two-level cache keyed by base name first, then assembly, so equal base names from
        /// different assemblies get separate managers.
        /// </summary>
        static Dictionary<string, Dictionary<Assembly, ResourceManager>> _resManagers = new Dictionary<string, Dictionary<Assembly, ResourceManager>>();
        public static ResourceManager GetResMgr(string typeName, Assembly assembly)
        {
            Dictionary<Assembly, ResourceManager> resByAssembly;
            if (!_resManagers.TryGetValue(typeName, out resByAssembly))
            {
                resByAssembly = new Dictionary<Assembly, ResourceManager>();
                _resManagers.Add(typeName, resByAssembly);
            }

            ResourceManager rm;
            if (!resByAssembly.TryGetValue(assembly, out rm))
            {
                rm = new ResourceManager(typeName, assembly);
                resByAssembly.Add(assembly, rm);
            }
            return rm;
        }
    }
}
