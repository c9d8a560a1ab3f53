/*
 * Resolves the folder that holds an assembly's file from Assembly.Location.
 */
using System.IO;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions {
    [PublicAPI]
    public static class AssemblyExtensions {
        public static string GetDirectory(this System.Reflection.Assembly assembly) {
            Guard.ThrowIf.Argument.IsNull(assembly, nameof(assembly));
            // Running the location through UriBuilder and UnescapeDataString turns percent-encoded
            // characters back into plain ones before Path.GetDirectoryName takes the parent
            // folder.
            var uriBuilder = new System.UriBuilder(assembly.Location);
            var directoryName = Path.GetDirectoryName(System.Uri.UnescapeDataString(uriBuilder.Path));
            Guard.ThrowIf.Variable.IsNull(directoryName, nameof(directoryName));
            return directoryName;
        }
    }
}
