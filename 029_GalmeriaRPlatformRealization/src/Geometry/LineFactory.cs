using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.Geometry.Objects;
using Argument = Guard.ThrowIf.Argument;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    /// Line factory
    /// </summary>
    internal sealed class LineFactory : ILineFactory
    {
        /// <summary>
        /// Создаёт отрезок прямой, ограниченный двумя заданными точками.
        /// </summary>
        /// <param name="first">Первая точка</param>
        /// <param name="second">Вторая точка</param>
        /// <returns>
        /// Отрезок ограниченной прямой.
        /// </returns>
        public ILine CreateBound(Position3D first, Position3D second)
        {
            // Revit rejects points closer than its tolerance, so coincident points throw.
            Argument.IsNull(first, nameof(first));
            Argument.IsNull(second, nameof(second));
            return new Line(Autodesk.Revit.DB.Line.CreateBound(first.ToXyz(),
                second.ToXyz()));
        }

        /// <summary>
        /// Same as the Position3D overload, but without null checks on the points.
        /// </summary>
        public ILine CreateBound(Point3D first, Point3D second)
        {
            return new Line(Autodesk.Revit.DB.Line.CreateBound(first.ToXyz(), second.ToXyz()));
        }

        /// <summary>
        /// Создает неограниченную прямую.
        /// </summary>
        /// <param name="position">Расположение</param>
        /// <param name="direction">Направление</param>
        /// <returns>
        /// Неограниченная линия
        /// </returns>
        public ILine CreateUnbound(Position3D position, Vector3D direction)
        {
            // The direction is not null checked here; a zero vector is left to Revit to reject.
            Argument.IsNull(position, nameof(position));
            return new Line(Autodesk.Revit.DB.Line.CreateUnbound(position.ToXyz(),
                direction.ToXyz()));
        }

        /// <summary>
        /// Point-based variant with no argument checks.
        /// </summary>
        public ILine CreateUnbound(Point3D point, Vector3D direction)
        {
            return new Line(Autodesk.Revit.DB.Line.CreateUnbound(point.ToXyz(), direction.ToXyz()));
        }
    }
}
