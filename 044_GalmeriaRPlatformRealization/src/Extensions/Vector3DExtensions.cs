#region Usings

using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;

#endregion

namespace Galmeria.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Содержит методы расширения для класса <see cref="Vector3D"/>.
    /// </summary>
    public static class Vector3DExtensions
    {
        #region methods

        /// <summary>
        /// Возвращает вектор в виде <see cref="XYZ"/>.
        /// </summary>
        /// <param name="vector">вектор как объект <see cref="Vector3D"/>.</param>
        public static XYZ ToXyz(this Vector3D vector)
        {
            // No unit conversion is done; the parts are passed as they are.
            return new XYZ(vector.X, vector.Y, vector.Z);
        }

        #endregion
    }
}
