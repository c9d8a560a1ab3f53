/*
 * Installs UGO assemblies that a host assembly declares through its attributes. Given a path or an
 * already loaded assembly, it reads each UgoAssemblyAttribute and builds a file path under the
 * install directory's Mod folder. It then reuses a loaded, non-dynamic assembly with exactly that
 * location, or loads the file from disk. Each resolved assembly is passed to the UGO data bank.
 * Assemblies are installed in the order the attributes are returned.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Galmeria.ModuleBase;
using Galmeria.Platform;

namespace Galmeria.Acad
{
    public class AcadAssemblyInstallerManager : CwComponent
    {
        /// <summary>
        /// The host assembly is loaded straight through Assembly.LoadFrom; only the assemblies
        /// named by its attributes go through the reuse check in LoadAssemblyFrom.
        /// </summary>
        public void InstallAssembly(string path)
        {

            Assembly assembly = Assembly.LoadFrom(path);
            InstallAssembly(assembly);
        }

        public void InstallAssembly(Assembly assembly)
        {
            // The attributes are searched with inherit set to true. An assembly without
            // UgoAssemblyAttribute yields an empty array, so nothing is installed.
            UgoAssemblyAttribute [] attributes = (UgoAssemblyAttribute[])assembly.GetCustomAttributes(typeof(UgoAssemblyAttribute), true);
            foreach (var attr in attributes)
            {
                InstallUgoAssembly(attr);
            }
        }

        static Assembly LoadAssemblyFrom(string path)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()){
                if (asm is AssemblyBuilder)// refclose throw exception,  loaded assm have no location (asm.Location)
                    continue;
                // Dynamic assemblies are skipped before Location is read, so the comparison below
                // only sees assemblies backed by a file.
                if (asm.IsDynamic)
                    continue;
                // The match is plain string equality on the full path, so the path must be spelled
                // exactly as the loaded assembly's Location for that assembly to be reused.
                if (asm.Location == path)
                    return asm;
            }

            return Assembly.LoadFrom(path);
        }

        public void InstallUgoAssembly(UgoAssemblyAttribute attr)
        {
            // The pieces are concatenated as they are, so InstallPath must end with a backslash.
            // For example, an install path ending in a backslash plus attribute path "X.dll" gives
            // "...\Mod\X.dll".
            var modulePath = ToolwareModule.AcadServices.GlobVars.InstallPath + "Mod\\" + attr.Path;
              
            var asm = LoadAssemblyFrom(modulePath);
            ToolwareModule.UgoDataBank.InstallUgoAssembly(asm);
        }

    }
}
