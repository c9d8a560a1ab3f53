/*
 * Returns an assembly's folder from its code base URI, unescaping the path so encoded characters
 * such as %20 become real ones.
 */
using System;
using System.IO;
using System.Reflection;

namespace Prisarix.SetupCommon
{
    public static class AssemblyExtensions
    {
        public static string GetDirectory(this Assembly assembly)
        {
            var codeBase = new UriBuilder(assembly.CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(codeBase.Path));
        }
    }
}
