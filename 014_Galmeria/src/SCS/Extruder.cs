/*
 * Connects two user-selected room contours with straight lines drawn between matching positions
 * along each outline. Positions are matched by the fraction of total path length, so a vertex
 * partway along the first contour is joined to the point the same fraction along the second. Lines
 * go in both directions, and the second pass skips vertices that the first pass already reached.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.SCS
{
    public class Extruder : ModuleBase.CwComponent
    {
        public void Extrude()
        {
            var id1 = ToolwareModule.AcadServices.Selection.selectWo("\nУкажите первое помещение");
            // A null id means the user cancelled, and the command ends without drawing.
            if (id1.IsNull) return;
            var id2 = ToolwareModule.AcadServices.Selection.selectWo("\nУкажите второе помещение");
            if (id2.IsNull) return;
            var net = AcadNet.NewNet();
            ToolwareModule.NetBuilder2D.Load(net, true);
            var room1 = net.OpenObject(id1) as ScsRoomContour;
            var room2 = net.OpenObject(id2) as ScsRoomContour;
            // Anything other than a room contour ends the command silently.
            if (room1 == null || room2 == null) return;

            Extrude(room1.CurvePnts, room2.CurvePnts);
        }

        private void Extrude(List<Point3d> points1, List<Point3d> points2)
        {
            var excludes = DrawLines(points1, points2, new List<Point3d>());
            // Points hit on the second contour in the first pass are passed as exclusions, so the
            // reverse pass does not draw them again.
            DrawLines(points2, points1, excludes);
        }

        private List<Point3d> DrawLines(List<Point3d> points1, List<Point3d> points2, List<Point3d> excludePoints)
        {
            var result = new List<Point3d>();
            var lenght1 = GetLenght(points1);
            var lenght2 = GetLenght(points2);

            // Start points are joined directly; the loop stops before the last vertex, so end
            // points are not joined.
            ToolwareModule.AcadServices.DrawService.addLine(string.Empty, points1[0], points2[0]);
            result.Add(points2[0]);

            var c = points1.Count;
            for (int i = 1; i < c - 1; i++)
            {
                var point = points1[i];
                if (excludePoints.Contains(point)) continue;
                // koe is total length over length so far; with lenght1 20, a vertex 5 along and
                // lenght2 40, koe is 4 and the target lies 10 along the second contour.
                var koe = lenght1/GetLenght(points1, i);
                var point2 = GetPoint(points2, lenght2/koe);

                ToolwareModule.AcadServices.DrawService.addLine(string.Empty, point, point2);
                result.Add(point2);
            }
            return result;
        }

        private Point3d GetPoint(List<Point3d> points, double length)
        {
            // The code steps along the direction of each segment, which is the same as p1 + u·ls,
            // with u the unit direction of the segment. On (0,0,0),(10,0,0),(10,10,0) with length
            // 15, the first segment brings l to 10 and the second gives (10,5,0).
            if (length == 0) return points[0];

            var l = 0.0;
            var c = points.Count;
            for (int i = 1; i < c; i++)
            {
                var p1 = points[i - 1];
                var p2 = points[i];
                var d = p2 - p1;
                var dist = d.Length();
                if (l + dist > length)
                {
                    var u = d;
                    u.Normilize();
                    var alphaX = System.Math.Acos(u.X);
                    var alphaY = System.Math.Acos(u.Y);
                    var alphaZ = System.Math.Asin(u.Z);
                    var ls = length - l;
                    var xx = ls * System.Math.Cos(alphaX);
                    var yy = ls * System.Math.Cos(alphaY);
                    var zz = ls * System.Math.Sin(alphaZ);
                    return new Point3d(p1.X + xx, p1.Y + yy, p1.Z + zz);
                }
                l += dist;
            }
            // Lengths at or beyond the full polyline clamp to its last point.
            return points[c - 1];
        }


        private double GetLenght(List<Point3d> points)
        {
            // Sums every segment; a single point gives 0.
            return GetLenght(points, points.Count - 1);
        }

        private double GetLenght(List<Point3d> points, int count)
        {
            var l = 0.0;
            for (int i = 1; i <= count; i++)
            {
                var p1 = points[i - 1];
                var p2 = points[i];
                var delta = p1 - p2;
                l += delta.Length();
            }
            return l;
        }
    }
}
