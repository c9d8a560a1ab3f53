/*
 * Turns a plain geometry wrapper into the most specific wrapper for its host object, so callers
 * get lines, arcs, solids, faces, meshes and instances through one entry point. Host types that
 * are not listed come back as a new plain GeometryObject.
 */
using System;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class GeometryObjectFactory:IGeometryObjectFactory
    {
        public IGeometryObject Get(IGeometryObject revitObject)
        {
            if (revitObject == null) throw new ArgumentNullException(nameof(revitObject));
            // The cast requires a GeometryObject-derived argument. Each branch builds a new
            // wrapper, so the result is never the argument itself, even for an already specific
            // wrapper.
            var revit = ((GeometryObject)revitObject).RevitObject;

            switch (revit)
            {
                // Order matters: Line and Arc are Curves, so they must be tested before Curve or
                // they would become plain Curve wrappers; likewise PlanarFace before Face.
                case Autodesk.Revit.DB.Line revitLine:
                    return new Line(revitLine);
                case Autodesk.Revit.DB.Arc revitArc:
                    return new Arc(revitArc);
                case Autodesk.Revit.DB.Curve revitCurve:
                    return new Curve(revitCurve);
                case Autodesk.Revit.DB.Solid revitSolid:
                    return new Solid(revitSolid);
                case Autodesk.Revit.DB.PlanarFace revitPlanarFace:
                    return new PlanarFace(revitPlanarFace);
                case Autodesk.Revit.DB.Face revitFace:
                    return new Face(revitFace);
                case Autodesk.Revit.DB.Mesh revitMesh:
                    return new Mesh(revitMesh);
                case Autodesk.Revit.DB.GeometryInstance revitInstance:
                    return new GeometryInstance(revitInstance);
                default: return new GeometryObject(revit);

            }
        }
    }
}
