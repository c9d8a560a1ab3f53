/*
 * Line wrapper for straight host curves that keeps a typed reference to the host line, so the
 * endpoints can be read directly.
 */
using System;
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using RevitLine=Autodesk.Revit.DB.Line;
using RevitCurve= Autodesk.Revit.DB.Curve;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class Line : Curve, ILine
    {
        public RevitLine RevitLine { get; }

        public Line(RevitLine revitLine) : base(revitLine)
        {
            if (revitLine==null)throw new ArgumentNullException(nameof(revitLine));
            RevitLine=revitLine;
        }

        /// <summary>
        /// Returns exactly two points: the start (endpoint index 0) followed by the end (endpoint
        /// index 1).
        /// </summary>
        public override IList<Position3D> GetPoints()
        {
            return new List<Position3D>
                                        {
                                             RevitLine.GetEndPoint(0).ToPosition3D(),
                                             RevitLine.GetEndPoint(1).ToPosition3D()
                                        };
        }
    }
}
