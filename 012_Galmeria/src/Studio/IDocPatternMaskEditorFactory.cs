/*
 * Creates a new mask editor, which is IDisposable.
 */
namespace Galmeria.Studio {
    public interface IDocPatternMaskEditorFactory {
        IDocPatternMaskEditor CreateEditor();
    }
}
