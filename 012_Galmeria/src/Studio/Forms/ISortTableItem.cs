/*
 * A tree composite with an expand state plus a separate flag of its own for expansion.
 */
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Forms {
    public interface ISortTableItem : IItemComposite {
        bool OwnExpandFlag { get; set; }
        bool Expand { get; set; }
    }
}
