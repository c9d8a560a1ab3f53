/*
 * Specializes the face proxy for planar Revit faces and adds their normal as a platform vector.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.Geometry.Objects;
using Argument = Guard.ThrowIf.Argument;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Прокси для Autodesk.Revit.DB.PlanarFace
    /// </summary>
    internal sealed class PlanarFace : Face, IPlanarFace
    {
        public PlanarFace(Autodesk.Revit.DB.PlanarFace revitFace)
            : base(revitFace)
        {
            Argument.IsNull(revitFace, nameof(revitFace));
            RevitPlanarFace = revitFace;
        }

        internal Autodesk.Revit.DB.PlanarFace RevitPlanarFace { get; }

        public Vector3D Normal
        {
            get
            {
                // The components of FaceNormal are copied into a new Vector3D on every read, so
                // the result holds plain numbers rather than the Revit XYZ.
                var normal = RevitPlanarFace.FaceNormal;
                return new Vector3D(normal.X, normal.Y, normal.Z);
            }
        }
    }
}
