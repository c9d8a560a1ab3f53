#region Usings

using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;

#endregion

namespace Galmeria.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Содержит методы расширения для класса <see cref="Position3D"/>.
    /// </summary>
    public static class Position3DExtensions
    {
        #region methods

        /// <summary>
        /// Возвращает позицию в виде <see cref="XYZ"/>.
        /// </summary>
        /// <param name="position">позиция как объект <see cref="Position3D"/>.</param>
        public static XYZ ToXyz(this Position3D position)
        {
            // Each coordinate is given to the host in feet; for example, 1 m becomes about 3.2808.
            return new XYZ(position.X.GetValueInFt().Value, position.Y.GetValueInFt().Value, position.Z.GetValueInFt().Value);
        }

        #endregion
    }
}
