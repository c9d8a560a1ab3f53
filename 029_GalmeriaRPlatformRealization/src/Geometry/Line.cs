/*
 * Wraps a Revit line as a curve proxy and keeps a typed reference to it. Other code can then pass
 * the line straight back to Revit, as the transform helper does with a rotation axis.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.Geometry.Objects;
using Argument = Guard.ThrowIf.Argument;
using XYZ = Autodesk.Revit.DB.XYZ;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Прокси для ILine
    /// </summary>
    internal sealed class Line : Curve, ILine
    {
        /// <summary>
        ///     Конструктор прокси
        /// </summary>
        public Line(Autodesk.Revit.DB.Line revitLine)
            : base(revitLine)
        {
            Argument.IsNull(revitLine, nameof(revitLine));
            RevitLine = revitLine;
        }

        public Autodesk.Revit.DB.Line RevitLine { get; }

        public override IList<Position3D> GetPoints()
        {
            // The start point comes first (end index 0), then the end point (index 1).
            return new List<Position3D>
            {
                RevitLine.GetEndPoint(0).ToPosition3D(),
                RevitLine.GetEndPoint(1).ToPosition3D()
            };
        }
    }
}
