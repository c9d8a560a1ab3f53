/*
 * Caches WPF image sources per key object, using the key's Equals and GetHashCode, with no
 * eviction. A null key returns null; otherwise a miss loads the image from WpfResourceManager.
 */
using Galmeria.Utils;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace Galmeria.Wpf.Images
{
    [CwSingletone(Iface = typeof(IImageSourceCache))]
    public class ImageSourceCache : IImageSourceCache
    {
        private Dictionary<object, ImageSource> _imageCache = new Dictionary<object, ImageSource>();

        public ImageSource GetImage(object obj)
        {
            if (obj == null)
                return null;
            ImageSource imgSrc = null;
            if (!_imageCache.TryGetValue(obj, out imgSrc))
            {
                imgSrc = WpfResourceManager.GetImageSource(obj);
                // Only STA-thread results are stored; other threads get a fresh load on every
                // miss.
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                    _imageCache.Add(obj, imgSrc);
            }
            return imgSrc;
        }
    }
}
