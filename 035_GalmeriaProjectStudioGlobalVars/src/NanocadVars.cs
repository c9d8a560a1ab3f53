using System.Reflection;
using System.Resources;

namespace Galmeria.ProjectStudio.GlobalVars
{
    /// <summary>
    /// nanoCAD-related global variables, related to Vent and Platform for nanocad
    /// </summary>
    public static class NanocadVars
    {
        /// <summary>
        /// The major version of the current Vent for nanocad
        /// </summary>
        public static string VentMajorVersion { get; } = new ResourceManager("Galmeria.ProjectStudio.GlobalVars.GlobalVars", Assembly.GetExecutingAssembly()).GetString(nameof(VentMajorVersion));


        /// <summary>
        /// The minor version of the current Vent for nanocad
        /// </summary>
        public static string VentMinorVersion { get; } = new ResourceManager("Galmeria.ProjectStudio.GlobalVars.GlobalVars", Assembly.GetExecutingAssembly()).GetString(nameof(VentMinorVersion));


        /// <summary>
        /// The full (major+minor) version of the current Vent for nanocad
        /// </summary>
        public static string VentFullVersion { get; } = VentMajorVersion + "." + VentMinorVersion;

        /// <summary>
        /// The major version of the current Platform for nanocad
        /// </summary>
        public static string PlatformMajorVersion { get; } = new ResourceManager("Galmeria.ProjectStudio.GlobalVars.GlobalVars", Assembly.GetExecutingAssembly()).GetString(nameof(PlatformMajorVersion));


        /// <summary>
        /// The minor version of the current Platform for nanocad
        /// </summary>
        public static string PlatformMinorVersion { get; } = new ResourceManager("Galmeria.ProjectStudio.GlobalVars.GlobalVars", Assembly.GetExecutingAssembly()).GetString(nameof(PlatformMinorVersion));

        /// <summary>
        /// The full (major+minor) version of the current Platform for nanocad
        /// </summary>
        public static string PlatformFullVersion { get; } = PlatformMajorVersion + "." + PlatformMinorVersion;
    }
}
