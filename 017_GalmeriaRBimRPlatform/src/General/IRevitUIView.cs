/*
 * Defines a UI view whose only operation is to zoom to fit.
 */
namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitUIView {
        void ZoomToFit();
    }
}
