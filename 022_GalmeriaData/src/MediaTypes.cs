using System;

namespace Galmeria.Data
{
    /// <summary>
    /// Tells the WPF picture type by name, so that the data layer's type checks do not load WPF
    /// (PresentationCore), which a host without WPF (Mono) does not have.
    /// </summary>
    internal static class MediaTypes
    {
        private const string ImageSourceName = "System.Windows.Media.ImageSource";

        public static bool IsImageSource(Type type)
        {
            return type != null && type.FullName == ImageSourceName;
        }

        /// <summary>True for a picture value (an ImageSource or a type derived from it).</summary>
        public static bool IsImage(object value)
        {
            for (var type = value != null ? value.GetType() : null; type != null; type = type.BaseType)
                if (type.FullName == ImageSourceName)
                    return true;
            return false;
        }
    }
}
