/*
 * Lazily resolves the image source cache from the container on first access, then reuses the
 * stored instance.
 */
using Unity;
using Galmeria.Utils;

namespace GalvaRio.UI
{
    public class Platform
    {
        private static IImageSourceCache _images = null;

        public static IImageSourceCache Images =>
            _images ?? (_images = CwPlatform.Container.Resolve<IImageSourceCache>());
    }
}
