/*
 * Creates family geometry through a Revit FamilyItemFactory: model curves on a sketch plane,
 * extrusions and sweeps. Platform curves, planes, sketch planes and documents are cast to their
 * realization classes to reach the Revit objects, so arguments from any other implementation fail
 * the cast. The extrusion and sweep methods pack each contour into a CurveArray inside one
 * CurveArrArray. They also create a new sketch plane in the given document from the platform plane
 * before calling the factory.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Creation;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.ValueObjects.Common;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitFamilyItemFactory : IRevitFamilyItemFactory
    {
        private readonly FamilyItemFactory _itemFactory;

        public RevitFamilyItemFactory(FamilyItemFactory itemFactory)
        {
            Guard.ThrowIf.Argument.IsNull(itemFactory, nameof(itemFactory));

            _itemFactory = itemFactory;
        }

        public void CreateModelCurve(ICurve curve, IRevitSketchPlane sketchPlane)
        {
            Guard.ThrowIf.Argument.IsNull(curve, nameof(curve));
            Guard.ThrowIf.Argument.IsNull(sketchPlane, nameof(sketchPlane));

            _itemFactory.NewModelCurve(((Realization.Geometry.Curve)curve).RevitCurve, ((RevitSketchPlane)sketchPlane).SketchPlane);
        }

        public void NewExtrusion(IRevitDocument document, bool isSolid, IEnumerable<IEnumerable<ICurve>> contours, IPlane plane, Distance length)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(contours, nameof(contours));
            Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));

            // Each inner sequence becomes one loop: for example, two contours of four lines each
            // give a CurveArrArray holding two CurveArrays of four curves apiece.
            CurveArrArray curves = new CurveArrArray();
            foreach (var contour in contours)
            {
                CurveArray arr = new CurveArray();

                foreach (var curve in contour)
                {
                    arr.Append(((Realization.Geometry.Curve)curve).RevitCurve);
                }

                curves.Append(arr);
            }

            // A new SketchPlane element is created in the document on every call.
            SketchPlane sketchPlane = SketchPlane.Create(((RevitDocument)document).Document, ((Realization.Geometry.Plane)plane).RevitPlane);
            // Revit takes the extrusion end in feet, so the distance is converted first; for
            // example, 1 m is passed as about 3.28.
            _itemFactory.NewExtrusion(isSolid, curves, sketchPlane, length.GetValueInFt().Value);
        }

        public IRevitElement NewSweep(IRevitDocument document, bool isSolid, IEnumerable<IEnumerable<ICurve>> contours, IEnumerable<IRevitElement> path, IPlane plane)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(contours, nameof(contours));
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));

            CurveArray curveArray = new CurveArray();
            // Only path elements that are model curves add their geometry curve. Any other element
            // is skipped without notice, so the path can end up shorter than given, or empty.
            foreach (IRevitElement element in path)
            {
                if (((RevitElement)element).Element is ModelCurve mc)
                {
                    curveArray.Append(mc.GeometryCurve);
                }
            }

            CurveArrArray curves = new CurveArrArray();
            foreach (var contour in contours)
            {
                CurveArray arr = new CurveArray();

                foreach (var curve in contour)
                {
                    arr.Append(((Realization.Geometry.Curve)curve).RevitCurve);
                }

                curves.Append(arr);
            }

            // The contour loops become the sweep profile, built through the application's creation
            // object.
            SweepProfile sweepProfile = ((RevitDocument)document).Document.Application.Create.NewCurveLoopsProfile(curves);
            SketchPlane sketchPlane = SketchPlane.Create(((RevitDocument)document).Document, ((Realization.Geometry.Plane)plane).RevitPlane);
            // The profile is placed on path curve index 0, at its start.
            var sweep = _itemFactory.NewSweep(isSolid, curveArray, sketchPlane, sweepProfile, 0, ProfilePlaneLocation.Start);

            return new RevitElement(sweep);
        }
    }
}
