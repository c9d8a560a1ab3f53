/*
 * Checks version strings read from the global variables resource, including that the vent full
 * version joins major and minor with a dot.
 */
using Galmeria.ProjectStudio.GlobalVars;

namespace Galmeria.Platform.Tests.Foundation;

public class GlobalVarsTests
{
    [Fact]
    public void Versions_AreReadFromTheGlobalVarsResource()
    {
        Assert.Equal("4.3", CommonVars.BranchVersion);
        Assert.Equal(NanocadVars.VentMajorVersion + "." + NanocadVars.VentMinorVersion, NanocadVars.VentFullVersion);
        Assert.False(string.IsNullOrEmpty(NanocadVars.PlatformMajorVersion));
    }
}
