using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Galmeria.Studio
{
    /// <summary>
    /// WinForms images of the Images enums (tool bars, menus, lists): the picture Resources/&lt;Name&gt;
    /// (.png, .gif, .jpg, .bmp, the first found) of the enum's assembly, the same file the WPF side
    /// (WpfResourceManager) loads. It is read from the assembly's WPF resource set
    /// (&lt;assembly&gt;.g.resources), so it needs no WPF. Made once per value; a value without a picture gives null.
    /// </summary>
    public static class ImageCache
    {
        private static readonly string[] Extensions = { ".png", ".gif", ".jpg", ".bmp" };
        private static readonly Dictionary<object, Image> _images = new Dictionary<object, Image>();

        public static Image GetImage(object value)
        {
            if (value == null)
                return null;
            lock (_images)
            {
                Image image;
                if (!_images.TryGetValue(value, out image))
                {
                    image = Load(value.GetType().Assembly, value.ToString());
                    _images[value] = image;
                }
                return image;
            }
        }

        private static Image Load(Assembly assembly, string name)
        {
            using (Stream resources = assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources"))
            {
                if (resources == null)
                    return null;
                using (var set = new ResourceSet(resources))
                {
                    foreach (string extension in Extensions)
                    {
                        // WPF keeps resource keys in lower case.
                        var stream = set.GetObject(("resources/" + name + extension).ToLowerInvariant()) as Stream;
                        if (stream != null)
                            return new Bitmap(stream);
                    }
                }
            }
            return null;
        }
    }
}
