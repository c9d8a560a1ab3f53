/*
 * Supplies System.Type objects for element kinds, for use in type-based queries such as the
 * matchingTypes argument of GetBoundingBoxIntersectingElements.
 */
using System;
using Galmeria.RBim.RPlatform.Types.Mechanical;

namespace Galmeria.RBim.RPlatform.General {
    public interface IElementTypeObjects {
        Type FabricationPart { get; }
        Type CeilingAndFloor { get; }
    }
}
