#region Usings

using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;

#endregion

namespace Galmeria.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Содержит методы расширения для класса <see cref="XYZ"/>.
    /// </summary>
    public static class RevitXyzExtensions
    {
        #region methods

        /// <summary>
        /// Возвращает точку в виде объекта <see cref="Point3D"/>.
        /// </summary>
        /// <param name="xyz">объект <see cref="XYZ"/>.</param>
        public static Point3D ToPoint3D(this XYZ xyz)
        {
            Guard.ThrowIf.Argument.IsNull(xyz, nameof(xyz));
            return xyz.ToPosition3D().ToPoint();
        }

        /// <summary>
        /// Возвращает позицию в виде объекта <see cref="Position3D"/>.
        /// </summary>
        /// <param name="xyz">объект <see cref="XYZ"/>.</param>
        public static Position3D ToPosition3D(this XYZ xyz)
        {
            Guard.ThrowIf.Argument.IsNull(xyz, nameof(xyz));
            // The host gives coordinates in feet, and each one is read as feet.
            return new Position3D(Coordinate.FromFt(xyz.X), Coordinate.FromFt(xyz.Y), Coordinate.FromFt(xyz.Z));
        }

        public static Vector3D ToVector3D(this XYZ xyz)
        {
            Guard.ThrowIf.Argument.IsNull(xyz, nameof(xyz));
            // Vector parts are copied with no unit conversion, unlike positions.
            return new Vector3D(xyz.X, xyz.Y, xyz.Z);
        }

        #endregion
    }
}
