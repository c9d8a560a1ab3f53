/*
 * Creates Revit planes from a normal and an origin. It returns either a raw Revit plane, a wrapped
 * IPlane, or a SketchPlane element added to a document.
 */
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;
using Guard;
using RevitDocument = Galmeria.RPlatform.Realization.General.RevitDocument;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class PlaneFactory : IPlaneFactory
    {
        /// <summary>
        /// This static overload takes Revit XYZ values directly and returns the unwrapped Revit
        /// plane, for code that works inside this layer.
        /// </summary>
        public static Autodesk.Revit.DB.Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            return Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(normal, origin);
        }

        public IPlane CreateByNormalAndOrigin(Vector3D normal, Position3D origin)
        {
            // The platform vector and position are converted to Revit XYZ before the plane is
            // created.
            return new Realization.Geometry.Plane(Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(normal.ToXyz(), origin.ToXyz()));
        }

        /// <summary>
        /// Создает плоскость и привязывает её к эскизу.
        /// </summary>
        /// <param name="document">Документ.</param>
        /// <param name="normal">Вектор нормали к плоскости.</param>
        /// <param name="origin">Точка на плоскости.</param>
        public IRevitSketchPlane CreateSketchPlaneByNormalAndOrigin(IRevitDocument document, Vector3D normal, Position3D origin)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(origin, nameof(origin));

            var plane = Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(normal.ToXyz(), origin.ToXyz());
            // SketchPlane.Create adds an element to the document, so it needs an open Revit
            // transaction. The document must be this layer's RevitDocument.
            return new Realization.Geometry.RevitSketchPlane(SketchPlane.Create(((RevitDocument)document).Document, plane));
        }
    }
}
