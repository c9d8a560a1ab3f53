/*
 * Builds geometry inside a family document: model curves on a sketch plane, plus extrusions and
 * sweeps made from nested curve contours.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RBim.RPlatform;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitFamilyItemFactory {
        void CreateModelCurve(ICurve curve, IRevitSketchPlane sketchPlane);
        /// <summary>
        /// Each inner sequence of contours is one contour, and the outer sequence holds all of
        /// them.
        /// </summary>
        void NewExtrusion(IRevitDocument document, bool isSolid, IEnumerable<IEnumerable<ICurve>> contours, IPlane plane, Distance length);

        /// <summary>
        /// Unlike NewExtrusion, this returns the element it creates.
        /// </summary>
        IRevitElement NewSweep(IRevitDocument document, bool isSolid, IEnumerable<IEnumerable<ICurve>> contours,
            IEnumerable<IRevitElement> path, IPlane plane);
    }
}
