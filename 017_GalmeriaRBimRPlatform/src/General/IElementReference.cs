/*
 * Pairs an element id with a global point, as returned by ISelection.PickObject.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.General {
    public interface IElementReference {
        Position3D GlobalPoint { get; }
        RevitElementId Id { get; }
    }
}
