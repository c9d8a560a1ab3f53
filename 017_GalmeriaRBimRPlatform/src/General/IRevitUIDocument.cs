/*
 * Defines a UI-side document with a settable active view, its UI view, its model document and a
 * request to place an element type.
 */
using Galmeria.Geometry.Objects;

namespace  Galmeria.RBim.RPlatform.General {

    public interface IRevitUIDocument {
        IRevitView ActiveView { get; set; }
        IRevitUIView ActiveUIView { get; }
        void PostRequestForElementTypePlacement(IRevitElementType elementType);
        IRevitDocument Document { get; }
    }
}
