/*
 * Checks that registering the platform singletons resolves this test assembly's TestSystemColors
 * as one shared instance, and that CwColor survives an ARGB round trip.
 */
using Galmeria.Utils;
using Unity;
using Xunit;

namespace Galmeria.Studio.Tests.Base
{
    public class PlatformTests
    {
        [Fact]
        public void RegisterSingletons_HandsOutOneInstanceOfAMarkedAssemblysService()
        {
            StudioPlatform.EnsureRegistered();

            var first = CwPlatform.Container.Resolve<ICwSystemColors>();

            Assert.IsType<TestSystemColors>(first);
            Assert.Same(first, CwPlatform.Container.Resolve<ICwSystemColors>());
            // The static SystemColors accessor hands out the same container instance.
            Assert.Same(first, GalvaRio.Utils.SystemColors);
        }

        [Fact]
        public void CwColor_RoundTripsThroughArgb()
        {
            var color = new CwColor(10, 200, 30, 40);

            Assert.Equal(color, CwColor.ConvertIntToColor(color.ToArgb()));
            // The three-component constructor sets alpha to 255.
            Assert.Equal(255, new CwColor(1, 2, 3).A);
        }
    }
}
