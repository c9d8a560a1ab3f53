/*
 * Loads an image embedded as a WPF resource. It builds a pack URI into the given assembly's
 * Resources folder and tries the extensions png, gif, jpg and bmp in that order.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Galmeria.Wpf.Images
{
    public class WpfResourceManager
    {
        internal static ImageSource DoGetImageSourceFromResource(string psAssemblyName, string psResourceName)
        {
            ImageSource imgSource = null;
            Application myApp = Application.Current;

            string[] arrImgs = new string[4];
            arrImgs[0] = ".png";
            arrImgs[1] = ".gif";
            arrImgs[2] = ".jpg";
            arrImgs[3] = ".bmp";

            // The loop stops at the first extension that loads. A missing resource throws inside
            // BitmapFrame.Create; that exception is swallowed and the next extension is tried. If
            // none loads, the method returns null.
            for (int i = 0; i < arrImgs.Length && imgSource == null; i++)
            {
                try
                {
                    var uri = new Uri("pack://application:,,,/" + psAssemblyName + ";component/Resources/" +
                            psResourceName + arrImgs[i], UriKind.RelativeOrAbsolute);
                    imgSource = BitmapFrame.Create(uri);
                }
                catch (Exception)
                {
                }
            }
            return imgSource;
        }

        public static ImageSource GetImageSource(Type type, string imageName)
        {
            if(type == null || string.IsNullOrEmpty(imageName))
                return null;
            return DoGetImageSourceFromResource(type.Assembly.GetName().Name, imageName);
        }

        public static ImageSource GetImageSource(object obj)
        {
            if (obj == null)
                return null;
            // The object's type gives the assembly, and ToString gives the file name. For an enum
            // value Bar of type Foo, the method looks for Resources/Bar.png (then .gif and so on)
            // in Foo's assembly.
            return GetImageSource(obj.GetType(), obj.ToString());
        }
    }
}
