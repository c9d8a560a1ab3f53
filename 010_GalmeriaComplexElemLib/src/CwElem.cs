/*
 * Base complex element whose Generate does nothing until overridden; AddPolygonToElem draws a
 * closed outline by linking consecutive points, then the last back to the first.
 */
using System.Collections.Generic;
using Galmeria.Acad;
namespace Galmeria.ComplexElemLib
{
    public class CwElem : AcadComplex
    {
        public const int version = 2;

        public virtual void Generate() { }

        protected void AddPolygonToElem(List<Point3d> points)
        {
            for (var i = 0; i < points.Count-1;i++) addLineToComplex(points[i], points[i+1]);
            addLineToComplex(points[0], points[points.Count-1]);
        }
    }
}
