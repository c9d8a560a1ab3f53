/*
 * Converts System.Drawing images to WPF ImageSource objects for binding, and BitmapSource objects
 * back to Drawing images. Forward conversion saves the image as PNG into a memory stream and loads
 * that into a BitmapImage. Results are cached in two static dictionaries keyed by the image's hash
 * code. A weak reference to the source image lets a lookup confirm the entry came from this very
 * object without keeping the image alive.
 */
namespace Studio.Kit.WPF
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Data;
    using System.Windows.Media;
    using D = System.Drawing;
    using W = System.Windows;
    using WM = System.Windows.Media;
    using WMI=System.Windows.Media.Imaging;
    using IO = System.IO;
    using System.Globalization;
    using C = Galmeria;

    /// <summary>
    /// Convert Image(Drawing.Image) to ImageSource and back
    /// </summary>
    [ValueConversion(typeof(D.Image), typeof(WM.ImageSource))]
    public class ImageConverter : IValueConverter
    {
        public static readonly ImageConverter Instance = new ImageConverter();

        /// <summary>
        /// Entries are only added or overwritten, never removed.
        /// </summary>
        private static Dictionary<int, ImageSource> _imageSources = new Dictionary<int, ImageSource>();

        /// <summary>
        /// The image each cached source was made from, so that equal hash codes of different
        /// images are told apart.
        /// </summary>
        private static Dictionary<int, WeakReference> _imageKeys = new Dictionary<int, WeakReference>();

        public static WM.ImageSource Convert(D.Image value)
        {
            if (value == null)
            {
                return null;
            }
            WeakReference cached;
            // A hit needs all three checks to pass. An image that was collected, or a different
            // image with the same hash, falls through and is reconverted, overwriting both
            // entries.
            if (_imageSources.ContainsKey(value.GetHashCode())
                && _imageKeys.TryGetValue(value.GetHashCode(), out cached)
                && ReferenceEquals(cached.Target, value))
            {
                return _imageSources[value.GetHashCode()];
            }
            var image = value;
            var bitmap = new WMI.BitmapImage();
            bitmap.BeginInit();
            var st = new IO.MemoryStream();
            image.Save(st, System.Drawing.Imaging.ImageFormat.Png);

            // Save leaves the stream position at its end, so rewinding lets BitmapImage read the
            // PNG from the first byte.
            st.Seek(0, IO.SeekOrigin.Begin);
            bitmap.StreamSource = st;
            bitmap.EndInit();
            _imageSources[value.GetHashCode()] = bitmap;
            _imageKeys[value.GetHashCode()] = new WeakReference(value);

            return bitmap;
        }

        public static D.Image ConvertBack(WM.ImageSource value)
        {
            if (value is WM.Imaging.BitmapSource)
            {
                return C.Studio.ImageUtils.BitmapSourceToBitmap(value as WM.Imaging.BitmapSource);
            }
            // Any other ImageSource, or null, yields null.
            return null;
        }

        public object Convert(object value, Type targetType,
           object parameter, CultureInfo culture)
        {
            // A value that is not a Drawing Image becomes null through the as cast, and Convert
            // then returns null.
            return Convert(value as D.Image);
        }

        public object ConvertBack(object value, Type targetType,
           object parameter, CultureInfo culture)
        {
            return ConvertBack(value as WM.ImageSource);
        }
    }
}
