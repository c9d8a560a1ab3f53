/*
 * Fills the CwPlatform container from attributes: in each assembly marked with
 * CwPlatformAssemblyAttribute, every type carrying CwSingletone is mapped from the attribute's
 * interface to that type, and assemblies named by CwViewAssemblyAttribute are loaded.
 * RegisterSingletons is the entry point; it scans the assemblies already loaded and hooks
 * AssemblyLoad so later loads go through the same RegisterAssembly path.
 */
using System;
using System.Reflection;

namespace Galmeria.Utils
{
    //================================================================================
    public class CwPlatformRegistrator
    {
        //--------------------------------------------------------------------------------
        static void AssemblyLoaded(object sender, AssemblyLoadEventArgs args)
        {
            RegisterAssembly(args.LoadedAssembly);
        }

        //--------------------------------------------------------------------------------
        public static void RegisterSingletons()
        {
            // Subscribing before the scan means assemblies loaded during it, such as those pulled
            // in by RegisterViewAssembly, are registered through the event handler.
            AppDomain.CurrentDomain.AssemblyLoad += AssemblyLoaded;

            Assembly[] asmsArr = AppDomain.CurrentDomain.GetAssemblies();

            foreach (Assembly asm in asmsArr)
            {
                RegisterAssembly(asm);
            }
        }

        //--------------------------------------------------------------------------------
        private static void RegisterAssembly(Assembly asm)
        {
            object[] platformAssemblys;
            try
            {
                platformAssemblys = asm.GetCustomAttributes(typeof(CwPlatformAssemblyAttribute), true);
            }
            catch (System.IO.FileNotFoundException)
            {
                // Under Mono there is no WPF: an assembly attribute of PresentationFramework (the Kit's
                // [ThemeInfo]) makes every attribute read of the assembly throw. Only the WPF assemblies
                // carry such attributes, so the assembly is scanned; what can't load here is skipped below.
                RegisterAssemblyTypes(asm);
                // This early return skips the view-assembly step for such an assembly.
                return;
            }
            // Without the marker attribute no types are registered, but the view attributes below
            // are still read.
            if (platformAssemblys != null && platformAssemblys.Length > 0)
            {
                RegisterAssemblyTypes(asm);
            }

            object[] viewAssemblys = asm.GetCustomAttributes(typeof(CwViewAssemblyAttribute), true);
            if (viewAssemblys != null && viewAssemblys.Length > 0)
            {
                RegisterViewAssembly(viewAssemblys, asm);
            }
        }

        //--------------------------------------------------------------------------------
        static void RegisterViewAssembly(object[] viewAttrs, Assembly asm)
        {
            foreach (CwViewAssemblyAttribute viewAttr in viewAttrs)
            {
                // Only simple names are compared, so an assembly already loaded under that name is
                // not loaded again.
                if (false == IsAssemblyLoaded(viewAttr.AssemblyName))
                {
                    AppDomain.CurrentDomain.GetAssemblies();
                    // Loading raises AssemblyLoad, which re-enters RegisterAssembly for the new
                    // assembly, so its own singletons and view attributes are handled as well.
                    Assembly.Load(viewAttr.AssemblyName);
                }
            }
        }

        //--------------------------------------------------------------------------------
        static bool IsAssemblyLoaded(string name)
        {
            Assembly[] asmsArr = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in asmsArr)
            {
                // Ordinal, case-sensitive comparison of the simple name; version and culture play
                // no part.
                if (asm.GetName().Name == name)
                {
                    return true;
                }
            }

            return false;
        }

        //--------------------------------------------------------------------------------
        private static void RegisterAssemblyTypes(Assembly asm)
        {
            // GetTypes throws ReflectionTypeLoadException if any type fails to load (under Mono: the
            // types built on WPF, which is missing there); the types that did load are registered.
            Type[] allTypes;
            try
            {
                allTypes = asm.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types holds null in place of each type that failed to load, which the loop below
                // filters out.
                allTypes = ex.Types;
            }

            foreach (Type t in allTypes)
            {
                // A service whose fields are of types that can't load here (WPF under Mono) could not be
                // made; it is left out, so a host's own service for the interface stays in place.
                if (t == null || !CanLoadFields(t))
                    continue;
                object[] singletons = t.GetCustomAttributes(typeof(CwSingletone), true);
                // A type may carry several CwSingletone attributes, giving one registration per
                // attribute, each mapping singltn.Iface to t.
                foreach (CwSingletone singltn in singletons)
                {
                    // IsMultyThread true gives one instance shared by the whole container, false a
                    // separate instance per thread; the null name makes this the default mapping,
                    // so a later registration for the same interface replaces it.
                    if (singltn.IsMultyThread)
                    {
                        CwPlatform.Container.RegisterType(singltn.Iface, t, (string) null,
                                                          new Unity.Lifetime.
                                                              ContainerControlledLifetimeManager());
                    }
                    else
                    {
                        CwPlatform.Container.RegisterType(singltn.Iface, t, (string) null,
                                                          new Unity.Lifetime.PerThreadLifetimeManager());
                    }
                }
            }
        }

        //--------------------------------------------------------------------------------
        private static bool CanLoadFields(Type t)
        {
            try
            {
                // The value is discarded; reading it makes the runtime resolve the field's type,
                // so a missing assembly or type surfaces as one of the exceptions caught below.
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type fieldType = field.FieldType;
                }
                return true;
            }
            catch (System.IO.FileNotFoundException)
            {
                return false;
            }
            catch (TypeLoadException)
            {
                // Any other exception propagates through RegisterAssemblyTypes to its caller.
                return false;
            }
        }

        //--------------------------------------------------------------------------------
    }

    //================================================================================

}
