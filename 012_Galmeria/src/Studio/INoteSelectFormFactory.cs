/*
 * Creates a new note selection form, which is IDisposable.
 */
namespace Galmeria.Studio {
    public interface INoteSelectFormFactory {
        INoteSelectForm CreateForm();
    }
}
