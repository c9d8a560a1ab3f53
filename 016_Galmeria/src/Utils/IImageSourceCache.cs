/*
 * Contract for obtaining an ImageSource to display for any given object.
 */
using System.Windows.Media;

namespace Galmeria.Utils
{
    public interface IImageSourceCache
    {
        ImageSource GetImage(object obj);
    }
}
