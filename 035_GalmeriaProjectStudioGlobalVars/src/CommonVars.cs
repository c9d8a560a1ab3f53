using System.Reflection;
using System.Resources;

namespace Galmeria.ProjectStudio.GlobalVars
{
    /// <summary>
    /// Common Global variables, related to all of the platforms
    /// </summary>
    public static class CommonVars
    {
        /// <summary>
        /// The current branch's full version (major and minor)
        /// </summary>
        public static string BranchVersion { get; } = new ResourceManager("Galmeria.ProjectStudio.GlobalVars.GlobalVars", Assembly.GetExecutingAssembly()).GetString(nameof(BranchVersion));

    }
}
