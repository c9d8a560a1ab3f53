/*
 * Converts a geometry point to a Revit XYZ through its position, reusing the position conversion.
 */
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;

namespace Galmeria.RPlatform.Realization.Extensions
{
    public static class Point3DExtensions
    {
        public static XYZ ToXyz(this Point3D point3D)
        {
            return point3D.ToPosition().ToXyz();
        }
    }
}
