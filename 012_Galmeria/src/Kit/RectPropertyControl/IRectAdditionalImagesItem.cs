/*
 * Supplies extra enum-keyed images for a rect item, beyond its single RectImage.
 */
using System.Collections.Generic;

namespace Galmeria.Kit.RectPropertyControl {
    public interface IRectAdditionalImagesItem {
        List<System.Enum> AdditionalRectImages { get; }
    }
}
