/*
 * Loads WPF images stored as resources under an assembly's Resources folder, located either by a
 * type and a name or by an object's type and its text. Each of four extensions is tried in turn,
 * and the first image that loads is returned. The result is null when none loads or the input is
 * null or empty.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Galmeria.Wpf.Images
{
    public class WpfResourceManager
    {
        internal static ImageSource DoGetImageSourceFromResource(string psAssemblyName, string psResourceName)
        {
            string[] lpsExtions = new[] { ".png", ".gif", ".jpg", ".bmp" };
            Application lwpCurrentApplication = Application.Current;

            ImageSource lWpfImgSrc = null;
            // Stops at the first extension that loads: for a name such as Save it tries Save.png,
            // then Save.gif, Save.jpg and Save.bmp.
            for (int i = 0; i < lpsExtions.Length && lWpfImgSrc == null; i++)
            {
                try
                {
                    // Builds a pack URI for Resources/name+extension inside the named assembly's
                    // component resources.
                    Uri uriResources = new Uri(
                        "pack://application:,,,/" + psAssemblyName + ";component/Resources/" + psResourceName +
                        lpsExtions[i], UriKind.RelativeOrAbsolute);
                    // A failed load is ignored in the catch below, so the next extension is tried.
                    lWpfImgSrc = BitmapFrame.Create(uriResources);
                }
                catch (Exception)
                {
                }
            }

            return lWpfImgSrc;
        }

        public static ImageSource GetImageSource(Type type, string imageName)
        {
            if (type == null || string.IsNullOrEmpty(imageName))
            {
                return null;
            }

            return DoGetImageSourceFromResource(type.Assembly.GetName().Name, imageName);
        }

        public static ImageSource GetImageSource(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            // The object's ToString result is the image name, looked up in the assembly that
            // defines the object's type.
            return GetImageSource(obj.GetType(), obj.ToString());
        }
    }
}
