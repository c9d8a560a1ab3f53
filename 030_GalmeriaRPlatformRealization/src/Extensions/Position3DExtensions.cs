/*
 * Builds a Revit XYZ from a position, taking each coordinate in feet, which is the unit Revit uses
 * internally for length.
 */
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;

namespace Galmeria.RPlatform.Realization.Extensions
{
    public static class Position3DExtensions
    {
        public static XYZ ToXyz(this Position3D position)
        {
            return new XYZ(
                position.X.GetValueInFt().Value,
                position.Y.GetValueInFt().Value,
                position.Z.GetValueInFt().Value);
        }
    }
}
