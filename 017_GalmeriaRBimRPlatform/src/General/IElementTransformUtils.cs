/*
 * Declares move and rotate operations on an element addressed by document and id.
 */
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.General {
    public interface IElementTransformUtils {
        /// <summary>
        /// Rotates about an axis given as an ILine.
        /// </summary>
        void RotateElement(IRevitDocument document, RevitElementId elementId, ILine axis, Angle angle);
        /// <summary>
        /// Does the same rotation, but the axis is built from a direction vector and an origin
        /// point instead of a line.
        /// </summary>
        void RotateElement(IRevitDocument document, RevitElementId elementId, Galmeria.Geometry.Objects.Vector3D vector, Galmeria.Geometry.Objects.Position3D origin, Angle angle);
        /// <summary>
        /// Moves the element by the given translation.
        /// </summary>
        void MoveElement(IRevitDocument document, RevitElementId elementId, Galmeria.Geometry.Objects.Position3D translation);
    }
}
