/*
 * Exposes a Revit arc through IArc. It adds the arc's plane normal and centre to the curve members
 * inherited from Curve, and both are converted from Revit XYZ on every read.
 */
using Galmeria.Geometry.Objects;
using Galmeria.RPlatform.Realization.Extensions;
using Guard;

using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class Arc : Curve, IArc
    {
        private Autodesk.Revit.DB.Arc RevitArc { get; }

        public Arc(Autodesk.Revit.DB.Arc revitArc)
            : base(revitArc)
        {
            Guard.ThrowIf.Argument.IsNull(revitArc, nameof(revitArc));

            RevitArc = revitArc;
        }

        /// <summary>
        /// Вектор нормали к плоскости дуги.
        /// </summary>
        public Galmeria.Geometry.Objects.Vector3D Normal => RevitArc.Normal.ToPoint3D().ToVector();

        /// <summary>
        /// Центральная точка дуги.
        /// </summary>
        public Point3D Center => RevitArc.Center.ToPoint3D();
    }
}
