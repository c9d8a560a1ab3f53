using System.Collections.Generic;
using System.Linq;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Guard;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal class Curve : GeometryObject, ICurve
    {
        public Autodesk.Revit.DB.Curve RevitCurve { get; }

        public Curve(Autodesk.Revit.DB.Curve revitCurve) : base(revitCurve)
        {
            Guard.ThrowIf.Argument.IsNull(revitCurve, nameof(revitCurve));

            RevitCurve = revitCurve;
        }

        /// <summary>
        /// Точка начала отрезка.
        /// </summary>
        public Position3D GetStartPoint()
        {
            // Revit end index 0 is the start of the curve and 1 is its end.
            return RevitCurve.GetEndPoint(0).ToPosition3D();
        }

        /// <summary>
        /// Точка конца отрезка.
        /// </summary>
        public Position3D GetEndPoint()
        {
            return RevitCurve.GetEndPoint(1).ToPosition3D();
        }

        /// <summary>
        ///  Дискретное представление кривой в точках(в виде ломаной)
        /// </summary>
        public virtual IList<Position3D> GetPoints()
        {
            // The point count is set by Revit's tessellation, so it depends on the curve's shape.
            return RevitCurve.Tessellate()
                .Select(p => p.ToPosition3D()).ToList();
        }

        /// <summary>
        /// Длина кривой.
        /// </summary>
        public Distance Length => Distance.FromFt(RevitCurve.Length);

        /// <summary>
        /// Проекция точки на кривую.
        /// </summary>
        /// <param name="point">точка</param>
        /// <returns>результат проецирования точки</returns>
        public IIntersectionResult Project(Position3D point)
        {
            var intResult = RevitCurve.Project(point.ToXyz());
            // A null from Revit, meaning no projection, is passed on as null.
            if (intResult != null)
            {
                return new IntersectionResult(intResult);
            }

            return null;
        }

        /// <summary>
        /// Расстояние до точки
        /// </summary>
        /// <param name="point">точка</param>
        /// <returns>расстояние</returns>
        public Distance DistanceTo(Position3D point)
        {
            // Revit returns the distance in feet, which is turned into a Distance.
            return Distance.FromFt(RevitCurve.Distance(point.ToXyz()));
        }

        /// <summary>
        /// Вычисление точки, находящейся на кривой.
        /// </summary>
        public Position3D Evaluate(double parameter, bool normalized)
        {
            // With normalized true, the parameter runs from 0 at the start to 1 at the end;
            // otherwise it is the raw curve parameter.
            return RevitCurve.Evaluate(parameter, normalized).ToPosition3D();
        }

        /// <summary>
        /// Вычисление пераметра на конце кривой
        /// </summary>
        /// <param name="index">только начало и конец (0, 1)</param>
        public double GetEndParameter(int index)
        {
            return RevitCurve.GetEndParameter(index);
        }
    }
}
