/*
 * A single callback to run after a category changes.
 */
namespace Galmeria.Studio {
    public interface ICategoryUtilsProvider {
        void OnCategoryChanged();
    }
}
