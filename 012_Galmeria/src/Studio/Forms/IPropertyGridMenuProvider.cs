/*
 * Builds toolbar command items for a whole list of selected objects at once.
 */
using System.Collections.Generic;

namespace Galmeria.Studio.Forms {
    public interface IPropertyGridMenuProvider {
        List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs);
    }
}
