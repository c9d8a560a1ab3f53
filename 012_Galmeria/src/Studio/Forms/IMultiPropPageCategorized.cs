/*
 * Exposes a category string for a multi-page property view.
 */
namespace Galmeria.Studio.Forms {
    public interface IMultiPropPageCategorized {
        string Category { get; }
    }
}
