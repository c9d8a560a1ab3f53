/*
 * Rotates and moves document elements by converting the platform's document, id, line and angle
 * types into host types and calling the host transform utilities. Each method checks its
 * arguments, then checks that the element exists. When it does not, the method does nothing, so a
 * missing id is silently ignored rather than raising an error. Angles reach the host in radians.
 */
using System;
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class ElementTransformUtils:IElementTransformUtils
    {
        public void RotateElement(IRevitDocument document, RevitElementId elementId, ILine axis, Angle angle)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (elementId == null) throw new ArgumentNullException(nameof(elementId));
            if (axis == null) throw new ArgumentNullException(nameof(axis));
            if (angle == null) throw new ArgumentNullException(nameof(angle));

            // The casts require the realization's own document and line types; any other
            // implementation of these interfaces throws InvalidCastException here.
            if (document.IsElementExist(elementId))
                Autodesk.Revit.DB.ElementTransformUtils
                        .RotateElement( ((RevitDocument)document).Document,elementId.ToRevitId(),((Line)axis).RevitLine, 
                            angle.GetValueInRadians().Value);
        }

        public void RotateElement(IRevitDocument document, RevitElementId elementId, Vector3D vector, Position3D origin, Angle angle)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (elementId == null) throw new ArgumentNullException(nameof(elementId));
            if (origin == null) throw new ArgumentNullException(nameof(origin));
            if (angle == null) throw new ArgumentNullException(nameof(angle));


            // The axis is an infinite line through origin along vector, the same kind of axis the
            // other overload receives already built; it is created before the existence check.
            Autodesk.Revit.DB.Line axis = Autodesk.Revit.DB.Line
                                .CreateUnbound(origin.ToXyz(), vector.ToXyz());
            if (document.IsElementExist(elementId))
                Autodesk.Revit.DB.ElementTransformUtils
                        .RotateElement( ((RevitDocument)document).Document, elementId.ToRevitId(),
                                         axis, angle.GetValueInRadians().Value);
        }

        public void MoveElement(IRevitDocument document, RevitElementId elementId, Position3D translation)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (elementId == null) throw new ArgumentNullException(nameof(elementId));
            if (translation == null) throw new ArgumentNullException(nameof(translation));

            // translation is applied as a displacement, not a target location: a value of (1,0,0)
            // shifts the element one unit along X from wherever it is.
            if (document.IsElementExist(elementId))
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement( 
                    ((RevitDocument)document).Document, elementId.ToRevitId(), translation.ToXyz());
        }
    }
}
