/*
 * Supplies the grid image both as an ImageSource and as a path string, with an event raised on
 * change.
 */
using System.Windows.Media;

namespace Galmeria.Studio.Forms {
    public interface IPropertyGridImageProvider {
        ImageSource PropertyGridImage { get; }
        string PropertyGridImagePath {get;}
        event System.EventHandler PropertyGridImageChanged;
    }
}
