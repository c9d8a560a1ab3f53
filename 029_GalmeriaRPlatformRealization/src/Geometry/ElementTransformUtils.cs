using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;
using Argument = Guard.ThrowIf.Argument;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Allows operating with Revit elements
    /// </summary>
    public sealed class ElementTransformUtils : IElementTransformUtils
    {
        /// <summary>
        ///     Rotates an element in the document around the provided axis by the provided angle.
        /// </summary>
        /// <remarks>
        ///     This method changes only elements those allow rotation changes. For elements is being changed the
        ///     [Location] parameter. For columns everything will be rotated except curve.
        /// </remarks>
        /// <param name="document"> The document where the element rotation takes place. </param>
        /// <param name="elementId"> Element to be rotated. </param>
        /// <param name="axis"> The unbound line (axis) around which the rotation is performed. </param>
        /// <param name="angle"> The rotation angle in value of type Angle </param>
        public void RotateElement(IRevitDocument document, RevitElementId elementId, ILine axis, Angle angle)
        {
            Argument.IsNull(document, nameof(document));
            Argument.IsNull(elementId, nameof(elementId));
            Argument.IsNull(axis, nameof(axis));
            Argument.IsNull(angle, nameof(angle));
            // A missing element is skipped without error, so rotating a deleted id does nothing.
            if (document.IsElementExist(elementId))
            {
                // The axis must be this assembly's Line proxy; any other ILine implementation
                // fails this cast.
                var revitLine = ((Line) axis).RevitLine;
                // Revit expects the angle in radians, so the Angle value is converted here.
                Autodesk.Revit.DB.ElementTransformUtils.RotateElement(((RevitDocument) document).Document,
                    elementId.ToRevitId(), revitLine, angle.GetValueInRadians().Value);
            }
        }

        /// <summary>
        ///     Rotates an element in the document around the provided axis by the provided angle.
        /// </summary>
        /// <remarks>
        ///     This method changes only elements those allow rotation changes. For elements is being changed the
        ///     [Location] parameter. For columns everything will be rotated except curve.
        /// </remarks>
        /// <param name="document"> The document where the element rotation takes place. </param>
        /// <param name="elementId"> Element to be rotated. </param>
        /// <param name="vector"> The direction vector of the axis around which the rotation is performed. </param>
        /// <param name="origin">
        ///     The origin of the axis. If the direction vector has zero length, this origin will determine the
        ///     direction of the unbound axis line.
        /// </param>
        /// <param name="angle"> The rotation angle in value of type Angle </param>
        public void RotateElement(IRevitDocument document, RevitElementId elementId, Vector3D vector, Position3D origin,
            Angle angle)
        {
            Argument.IsNull(document, nameof(document));
            Argument.IsNull(elementId, nameof(elementId));
            Argument.IsNull(origin, nameof(origin));
            Argument.IsNull(angle, nameof(angle));

            // The axis is built before the existence check, so Revit validates the origin and
            // direction even when the element is absent.
            var axis = Autodesk.Revit.DB.Line.CreateUnbound(origin.ToXyz(), vector.ToXyz());
            // A missing element is skipped without error.
            if (document.IsElementExist(elementId))
                Autodesk.Revit.DB.ElementTransformUtils.RotateElement(((RevitDocument) document).Document,
                    elementId.ToRevitId(), axis, angle.GetValueInRadians().Value);
        }

        /// <summary>
        ///     Move element in the document.
        ///     This method changes only elements those allow location changes.
        /// </summary>
        /// <param name="document"> The document where the element movement takes place. </param>
        /// <param name="elementId"> Element to be moved.</param>
        /// <param name="translation"> The translation vector.</param>
        public void MoveElement(IRevitDocument document, RevitElementId elementId, Position3D translation)
        {
            Argument.IsNull(document, nameof(document));
            Argument.IsNull(elementId, nameof(elementId));
            Argument.IsNull(translation, nameof(translation));
            // Only existing elements are moved; a missing id is ignored. The translation is a
            // position used as a displacement vector, in Revit internal units.
            if(document.IsElementExist(elementId))
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement(((RevitDocument) document).Document,
                    elementId.ToRevitId(), translation.ToXyz());
        }
    }
}
