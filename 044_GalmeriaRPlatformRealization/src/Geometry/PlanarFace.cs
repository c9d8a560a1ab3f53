/*
 * Specializes the face wrapper for planar host faces by adding the plane's normal as a platform
 * vector; all general face behavior is kept.
 */
using System;
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class PlanarFace:Face, IPlanarFace
    {
        internal Autodesk.Revit.DB.PlanarFace RevitPlanarFace { get; }

        public PlanarFace(Autodesk.Revit.DB.PlanarFace revitFace) : base(revitFace)
        {
            if (revitFace == null) throw new ArgumentNullException(nameof(revitFace));
            RevitPlanarFace = revitFace;
        }

        public Vector3D Normal
        {
            get
            {
                // The X, Y and Z components of the host normal are copied into a new vector on
                // each read.
                var vector = RevitPlanarFace.FaceNormal;
                return new Vector3D(vector.X, vector.Y, vector.Z);
            }
        }
    }
}
