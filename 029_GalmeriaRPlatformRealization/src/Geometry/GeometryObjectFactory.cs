using Galmeria.RBim.RPlatform.Geometry;
using Argument = Guard.ThrowIf.Argument;
using RevitArc = Autodesk.Revit.DB.Arc;
using RevitCurve = Autodesk.Revit.DB.Curve;
using RevitFace = Autodesk.Revit.DB.Face;
using RevitGeometryInstance = Autodesk.Revit.DB.GeometryInstance;
using RevitLine = Autodesk.Revit.DB.Line;
using RevitMesh = Autodesk.Revit.DB.Mesh;
using RevitPlanarFace = Autodesk.Revit.DB.PlanarFace;
using RevitGeometryObject = Autodesk.Revit.DB.GeometryObject;
using RevitSolid = Autodesk.Revit.DB.Solid;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Фабрика прокси для RevitGeometryObject
    /// </summary>
    public sealed class GeometryObjectFactory : IGeometryObjectFactory
    {
        /// <summary>
        ///     Обёртка на объект <see cref="RevitGeometryObject" />
        /// </summary>
        /// <param name="revitObject">
        ///     Объект, который нужно обернуть
        /// </param>
        /// <returns>
        ///     Обёртка (прокси) на <paramref name="revitObject" />
        /// </returns>
        public IGeometryObject Get(IGeometryObject revitObject)
        {
            // Maps a Revit object to its most specific proxy.
            Argument.IsNull(revitObject, nameof(revitObject));
            RevitGeometryObject obj = ((GeometryObject) revitObject).RevitObject;
            // Line and Arc are tested before Curve because both are curves; reordering would wrap
            // them as plain curves. PlanarFace is tested before Face for the same reason.
            if (obj is RevitLine line)
                return new Line(line);
            if (obj is RevitArc arc)
                return new Arc(arc);
            if (obj is RevitCurve curve)
                return new Curve(curve);
            if (obj is RevitSolid solid)
                return new Solid(solid);
            if (obj is RevitPlanarFace planarFace)
                return new PlanarFace(planarFace);
            if (obj is RevitFace face)
                return new Face(face);
            if (obj is RevitMesh mesh)
                return new Mesh(mesh);
            if (obj is RevitGeometryInstance instance)
                return new GeometryInstance(instance);
            // Anything unrecognised stays a plain proxy.
            return new GeometryObject(obj);
        }
    }
}
