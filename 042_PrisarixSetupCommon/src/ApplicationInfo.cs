/*
 * Immutable description of the add-in used to build Revit manifests: its name, entry class,
 * assembly name per Revit version, identifier and version.
 */
using System;
using System.Collections.Generic;
using Autodesk.RevitAddIns;

namespace Prisarix.SetupCommon
{
    public class ApplicationInfo
    {
        public ApplicationInfo(
            string applicationName, 
            string className,
            IDictionary<RevitVersion, string> dllName,
            Guid guid,
            Version version)
        {
            this.ApplicationName = applicationName;
            this.ClassName = className;
            this.DllName = dllName;
            this.Guid = guid;
            this.Version = version;
        }

        public string ApplicationName { get; }
        public string ClassName { get; }
        public IDictionary<RevitVersion, string> DllName { get; }
        /// <summary>
        /// Derived from the application name, so "Foo" gives "Foo.addin", the manifest file name
        /// used in each add-in folder.
        /// </summary>
        public string AddInName => this.ApplicationName + ".addin";
        public Guid Guid { get; }
        public Version Version { get; }
    }
}
