using Galmeria.Utils;
using Xunit;

// The Studio code keeps process-wide state (the Unity container, the serializer cache), so the
// tests of this assembly run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// The test assembly plays the host: its [CwSingletone] services are registered like a plug-in's.
[assembly: CwPlatformAssembly]

namespace Galmeria.Studio.Tests.Base
{
    /// <summary>
    /// The host's system-colour service (in the Studio it is the Kit's WPF one); every tree item
    /// reads its text colour from it when created.
    /// </summary>
    [CwSingletone(Iface = typeof(ICwSystemColors))]
    public class TestSystemColors : ICwSystemColors
    {
        public CwColor ControlTextBrushColor => CwColors.Black;
        public CwColor WindowTextColor => CwColors.Black;
        public CwColor ControlTextColor => CwColors.Black;
        public CwColor WindowColor => CwColors.White;
        public CwColor ConvertToColor(string colorName) => CwColors.Black;
        public string ConvertToString(CwColor color) => color.ToString();
        public string GetDefinedColorName(CwColor cwColor) => string.Empty;
    }

    /// <summary>
    /// Registers the [CwSingletone] services once, as the Studio host does at start-up.
    /// </summary>
    public static class StudioPlatform
    {
        private static bool _registered;

        public static void EnsureRegistered()
        {
            if (_registered)
                return;
            CwPlatformRegistrator.RegisterSingletons();
            _registered = true;
        }
    }
}
