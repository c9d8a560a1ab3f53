/*
 * Describes a node of the rect property tree: the object it edits, its child nodes, title and
 * images, and whether its page is open and its children expanded. Drag-and-drop reordering comes
 * in matching pairs, CanDropBefore with InsertChildBefore and CanDropAfter with InsertChildAfter,
 * each taking the dropped child and the child it lands next to.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Galmeria.Platform.PlatformIfaces {
    public interface IRectPropertyItem {
        object RectPropertyObject { get; }
        IList<IRectPropertyItem> RectChildrens { get; }
        System.Enum RectImage { get; }
        string RectTitle { get; }
        ImageSource ObjectImage { get; }
        bool IsPropPageOpened { get; set; }
        bool IsChildrenExpanded { get; set; }
        void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild);
        void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild);
        bool CanDropBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild);
        bool CanDropAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild);
    }
}
