/*
 * A rect property control is handed the IRectPropertyItem it displays through SelectItem.
 */
using Galmeria.Platform.PlatformIfaces;

namespace Galmeria.Kit.RectPropertyControl {
    public interface IRectPropertyControl {
        void SelectItem(IRectPropertyItem item);
    }
}
