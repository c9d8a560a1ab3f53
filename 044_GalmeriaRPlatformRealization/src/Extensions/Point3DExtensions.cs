#region Usings

using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;

#endregion

namespace Galmeria.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Содержит методы расширения для класса <see cref="Point3D"/>.
    /// </summary>
    public static class Point3DExtensions
    {
        #region methods

        /// <summary>
        /// Возвращает точку в виде <see cref="XYZ"/>.
        /// </summary>
        /// <param name="point3D">точка как объект <see cref="Point3D"/>.</param>
        public static XYZ ToXyz(this Point3D point3D)
        {
            // The conversion goes through Position3D, so the feet conversion is applied in one
            // place.
            return point3D.ToPosition().ToXyz();
        }

        #endregion
    }
}
