/*
 * For a notifier inside a room, finds the reachable point farthest from it and stores the offset
 * as the notifier's supporting vector. TryGetFarthestPoint locates the room's rectangular area
 * that holds the notifier, takes that area's bounding box and samples a grid inside it. It keeps
 * the points that lie in both the room contour and that area and within the notifier's coverage,
 * then picks the sample at the greatest distance. Ceiling mounts test coverage against a radius
 * from GetConeProjectionLength; other mounts test the angle from the notifier's rotation.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.SCS;
using Galmeria.Utils;

namespace Galmeria.OPS
{
    public class OpsFarthestPointService : CwComponent
    {
        /// <summary>
        /// Takes the smallest X and largest Y as leftTop and the largest X and smallest Y as
        /// rightBottom, so Y is treated as growing upward. Vertices must be non-empty because the
        /// first one seeds both corners.
        /// </summary>
        private void GetBoundPoints(List<Point3d> vertices, out Point3d leftTop, out Point3d rightBottom)
        {
            leftTop = vertices[0];
            rightBottom = vertices[0];
            foreach (Point3d currentPoint in vertices)
            {               
                if (leftTop.X > currentPoint.X)
                {
                    leftTop.X = currentPoint.X;
                }

                if (leftTop.Y < currentPoint.Y)
                {
                    leftTop.Y = currentPoint.Y;
                }

                if (rightBottom.X < currentPoint.X)
                {
                    rightBottom.X = currentPoint.X;
                }

                if (rightBottom.Y > currentPoint.Y)
                {
                    rightBottom.Y = currentPoint.Y;
                }
            }
        }

        public bool TryGetFarthestPoint(ScsRoomContour room, OpsNotifier notifier, bool silent)
        {
            // With no rectangular areas there is nothing to sample; the message box appears only
            // when silent is false.
            if (room.CountourRectArray.Count == 0)
            {
                if (!silent)
                {
                    GalvaRio.Utils.MessageBox.Show("В комнате нет ни одной прямоугольной области", "Ошибка");
                }
                return false;
            }

            Point3d currentPoint = notifier.Position;

            int rectIndex = GetRectIndex(room, currentPoint);

            double coneProjectionLength = GetConeProjectionLength(notifier);

            // A notifier outside every rectangular area fails without any message, even when
            // silent is false.
            if (rectIndex == -1)
            {
                return false;
            }

            Point3d leftTop;
            Point3d rightBottom;

            AcadContour.AcadCountourRect rect = room.GetCountorRect(rectIndex);

            GetBoundPoints(rect.Vertecies, out leftTop, out rightBottom);

            // 150 by 150 divisions yield up to 149 × 149 = 22201 interior samples, since the loops
            // skip index 0 and the far edge. For example, an area 6000 wide gives an X step of 40.
            List<Point3d> gridPoints = BuildGridPoints(rightBottom, leftTop, 150, 150, room, notifier, rectIndex, currentPoint, coneProjectionLength);

            // Subtracting the position turns the chosen point into an offset. With no samples,
            // GetFarthestPoint returns currentPoint, which is the position, so the stored vector
            // becomes zero.
            Point3d farthestPoint = GetFarthestPoint(currentPoint, gridPoints) - notifier.Position;

            notifier.SupportingVectorX = farthestPoint.X;
            notifier.SupportingVectorY = farthestPoint.Y;

            return true;
        }

        private Point3d GetFarthestPoint(Point3d point, List<Point3d> gridPoints)
        {
            if (gridPoints.Count == 0)
            {
                return point;
            }

            Point3d maxDistancePoint = gridPoints[0];

            // Because the maximum starts at 0, a sample at zero distance never replaces the first
            // entry. Among equal distances the earliest sample wins, because the comparison is
            // strict.
            double maxLength = 0;

            foreach (Point3d gridPoint in gridPoints)
            {
                double currentLength = (point - gridPoint).Length();

                if (currentLength > maxLength)

                {
                    maxDistancePoint = gridPoint;

                    maxLength = currentLength;
                }
            }

            return maxDistancePoint;
        }

        private List<Point3d> BuildGridPoints(Point3d rightBottom, Point3d leftTop, int maxPointsX, int maxPointsY, ScsRoomContour room, OpsNotifier notifier, int rectIndex, Point3d currentPoint, double coneProjectionLength)
        {
            double stepX = (rightBottom.X - leftTop.X) / maxPointsX;

            double stepY = (leftTop.Y - rightBottom.Y) / maxPointsY;

            AcadContour.AcadCountourRect rect = room.GetCountorRect(rectIndex);

            List<Point3d> gridPoints = new List<Point3d>();

            for (int i = 1; i < maxPointsX; i++)
            {
                for (int j = 1; j < maxPointsY; j++)
                {
                    // Samples are placed at Z 0 whatever the notifier's height.
                    Point3d gridPoint = new Point3d(leftTop.X + i * stepX, rightBottom.Y + j * stepY, 0);

                    if (!Point3d.IsPointInsideContour(gridPoint, room.CurvePnts))
                    {
                        continue;
                    }

                    if (!Point3d.IsPointInsideContour(gridPoint, rect.Vertecies))
                    {
                        continue;
                    }

                    if (!IsInCone(gridPoint, notifier, currentPoint, coneProjectionLength))
                    {
                        continue;
                    }

                    gridPoints.Add(gridPoint);
                }
            }

            return gridPoints;
        }


        private bool IsInCone(Point3d point, OpsNotifier notifier, Point3d currentPoint, double coneProjectionLength)
        {
            if (notifier.Db.MountType == OpsNotifierMountType.CEILING)
            {
                return IsInConeCeiling(point, notifier, coneProjectionLength);
            }
            else
            {
                return IsInConeWall(point, notifier, currentPoint);
            }
        }

        private bool IsInConeCeiling(Point3d point, OpsNotifier notifier, double coneProjectionLength)
        {
            if ((point - notifier.Position).Length() < coneProjectionLength)
            {
                return true;
            }

            return false;
        }

        private bool IsInConeWall(Point3d point, OpsNotifier notifier, Point3d currentPoint)
        {
            // Dividing by the angle between +X and −X (a half turn in the service's units) and
            // multiplying by 180 converts the angle to degrees for comparison with ConeAngle. For
            // example, ConeAngle 90 accepts directions within 45 degrees of Rotation on either
            // side.
            double angle = ToolwareModule.AcadServices.MathService.angleToVector(notifier.Rotation, (point - currentPoint)) * 180 / ToolwareModule.AcadServices.MathService.angleToVector(Point3d.AxeX, Point3d.AxeX * (-1), Point3d.AxeZ);

            if (Math.Abs(angle) > notifier.Db.ConeAngle / 2)
            {
                return false;
            }

            return true;
        }

        private double GetConeProjectionLength(OpsNotifier notifier)
        {
            // Height above the listening level. A notifier at or below that level gives h ≤ 0, so
            // the radius is zero or negative and no sample distance falls under it.
            double h = notifier.MountingHeight - OpsNotifier.ListenHeight;

            double abstractAngle = ToolwareModule.AcadServices.MathService.angleToVector(Point3d.AxeX, 
                                                             Point3d.AxeX * -1, 
                                                             Point3d.AxeZ);

            // Half the cone angle, converted from degrees into the service's units, is capped at a
            // quarter turn (abstractAngle/2). With radians, a 90 degree cone gives π/4 and tan 1,
            // so an h of 1.5 yields a radius of 1500.
            double currentAngle = notifier.Db.ConeAngle / 2.0 * abstractAngle / 180.0;

            if (currentAngle > abstractAngle/2)
            {
                currentAngle = abstractAngle/2;
            }

            return h * Math.Tan(currentAngle) * 1000.0;
        }

        private int GetRectIndex(ScsRoomContour room, Point3d currentPoint)
        {
            // Returns the index of the first rectangular area containing the point, or -1 when
            // none does.
            int result = -1;

            for (int i = 0; i < room.CountourRectArray.Count; i++)
            {
                AcadContour.AcadCountourRect rect = room.GetCountorRect(i);

                if (Point3d.IsPointInsideContour(currentPoint, rect.Vertecies))
                {
                    result = i;

                    break;
                }
            }

            return result;
        }
    }
}
