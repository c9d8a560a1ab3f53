/*
 * Builds toolbar command items for the object selected in the rect property grid.
 */
using System.Collections.Generic;

namespace Galmeria.Kit.RectPropertyControl {
    public interface IRectPropertyGridMenuProvider {
        List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject);
    }
}
