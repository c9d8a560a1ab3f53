/*
 * Represents a 3D triangle with its vertices, unit normal and plane constant, and serves as an
 * octree item. Ray and segment tests first intersect the triangle's plane, rejecting parallel and
 * backward hits. They then accept the hit only if it is on the inner side of all three edges.
 * IsIntersectBox is a separating-axis test over the three box axes, the triangle normal and nine
 * edge-by-axis cross products; a gap larger than epsilon on any one of them means no overlap.
 * Collinear vertices give a zero normal and IsValid false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Extensions;
using Galmeria.Geometry.Objects;
using Galmeria.Geometry.Trees.Octree;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects.Mesh
{
    [PublicAPI]
    public class MeshTriangle : IOctreeItem, IEquatable<MeshTriangle>
    {
        /// <summary>
        /// For every point P of the plane, Normal·P + _planeConstant = 0; with a zero normal it is
        /// 0.
        /// </summary>
        private readonly double _planeConstant; // d = -Cx * Nx - Cy * Ny - Cz * Nz
        public Vector3D[] Vertices { get; }
        public Vector3D Normal { get; }

        public bool IsValid => !Normal.IsZero;

        /// <summary>
        /// Нормаль задаётся правилом правой руки по направлению обхода вершин.
        /// </summary>
        public MeshTriangle(Vector3D vertex1, Vector3D vertex2, Vector3D vertex3)
        {
            Vertices = new[] { vertex1, vertex2, vertex3 };
            Vector3D trianglePlaneNormal = (vertex2 - vertex1).CrossProduct(vertex3 - vertex1);
            // Collinear or coincident vertices give a zero cross product, and GetNormalized throws
            // on zero length, so the zero vector is stored instead.
            Normal = trianglePlaneNormal.IsZero ? Vector3D.Zero : trianglePlaneNormal.GetNormalized();
            _planeConstant = -(vertex1 * Normal);
        }

        /// <summary>
        /// Найти пересечение треугольника с лучом.
        /// Игнорирует обратное направление и случай, когда луч параллелен плоскости треугольника.
        /// </summary>
        [Pure]
        public bool TryIntersectWithRay(
            Vector3D origin,
            Vector3D direction,
            out Point3D intersectionPoint,
            double epsilon = 1e-5)
        {
            // The && short-circuits, so the containment check runs only when the plane was
            // actually hit ahead of the origin.
            return TryIntersectRayWithPlane(origin, direction, epsilon, out intersectionPoint) &&
                   IsPointBelongTriangle(intersectionPoint.ToVector(), epsilon);
        }

        /// <summary>
        /// Найти пересечение отрезка с треугольником.
        /// Проверяет, что точка пересечения лежит в пределах отрезка и треугольника.
        /// </summary>
        [Pure]
        public bool TryIntersectWithSegment(Point3D start, Point3D end, out Point3D intersectionPoint, double epsilon = 1e-5)
        {
            var direction = end.ToVector() - start.ToVector();
            // direction is the unnormalized end − start, so the hit is start + t·direction. Then
            // (start−hit)·(end−hit) = −t(1−t)|direction|², which is non-positive only for t ≤ 1,
            // that is, when the hit does not lie past end.
            return TryIntersectRayWithPlane(start.ToVector(), direction, epsilon, out intersectionPoint) &&
                   (((start - intersectionPoint) * (end - intersectionPoint)).NegativeOrZero() &&
                    IsPointBelongTriangle(intersectionPoint.ToVector(), epsilon));
        }

        /// <summary>
        /// Найти пересечение луча с плоскостью треугольника.
        /// Игнорирует обратное направление и случай, когда луч параллелен плоскости.
        /// </summary>
        private bool TryIntersectRayWithPlane(
            Vector3D origin,
            Vector3D direction,
            double epsilon,
            out Point3D intersectionPoint)
        {
            // Dot product of direction and normal; near zero means the ray runs parallel to the
            // plane, or that the triangle is degenerate with a zero normal.
            double a = direction * Normal;
            if (a.IsZero(epsilon))
            {
                // Луч параллелен плоскости.
                intersectionPoint = Point3D.Zero;
                return false;
            }

            // Solves Normal·(origin + t·direction) + d = 0. Example: normal (0,0,1) and d = −2
            // (plane z=2), origin at zero and direction (0,0,1) give a=1, t=2 and a hit at
            // (0,0,2).
            double t = -(_planeConstant + Normal * origin) / a;
            // A t near zero, meaning the origin lies on the plane, is rejected as well as a t
            // behind the origin.
            if (t.NegativeOrZero(epsilon)) // Пересечение лежит в обратном направлении
            {
                intersectionPoint = Point3D.Zero;
                return false;
            }

            Vector3D intersectionVector = origin + direction * t;
            intersectionPoint = intersectionVector.ToPoint();
            return true;
        }

        private bool IsPointBelongTriangle(Vector3D point, double epsilon)
        {
            // A point is inside when, for each edge, it lies on the same side as the opposite
            // vertex; points on an edge pass because of the "or zero" tolerance.
            return IsSameSide(point, Vertices[0], Vertices[1], Vertices[2], epsilon) &&
                   IsSameSide(point, Vertices[1], Vertices[0], Vertices[2], epsilon) &&
                   IsSameSide(point, Vertices[2], Vertices[0], Vertices[1], epsilon);
        }

        private static bool IsSameSide(
            Vector3D point1,
            Vector3D point2,
            Vector3D axisPoint1,
            Vector3D axisPoint2,
            double epsilon)
        {
            Vector3D axisSegment = axisPoint2 - axisPoint1;
            Vector3D dotOne = axisSegment.CrossProduct(point1 - axisPoint1);
            Vector3D dotTwo = axisSegment.CrossProduct(point2 - axisPoint1);
            // Both cross products are parallel to the plane normal, so their dot product is
            // negative only when the two points sit on opposite sides of the edge line.
            return (dotOne * dotTwo).PositiveOrZero(epsilon);
        }

        [Pure]
        public bool IsIntersectBox(BoundingBox3D boundingBox, double epsilon = 1e-5)
        {
            Vector3D boxMin = boundingBox.MinVector;
            Vector3D boxMax = boundingBox.MaxVector;

            // All eight corners of the axis-aligned box, projected in steps 2 and 3.
            var boundingBoxVertices = new List<Vector3D>
            {
                boxMin,
                new Vector3D(boxMin.X, boxMin.Y, boxMax.Z),
                new Vector3D(boxMin.X, boxMax.Y, boxMin.Z),
                new Vector3D(boxMin.X, boxMax.Y, boxMax.Z),
                new Vector3D(boxMax.X, boxMin.Y, boxMin.Z),
                new Vector3D(boxMax.X, boxMax.Y, boxMin.Z),
                new Vector3D(boxMax.X, boxMin.Y, boxMax.Z),
                boxMax,
            };

            // 1 - Box edges: project all triangle vertices to box edges
            if (IsTriangleOutsideBoxEdge(boxMin, boxMax, v => v.X, Vector3D.XAxis, epsilon)
                || IsTriangleOutsideBoxEdge(boxMin, boxMax, v => v.Y, Vector3D.YAxis, epsilon)
                || IsTriangleOutsideBoxEdge(boxMin, boxMax, v => v.Z, Vector3D.ZAxis, epsilon))
            {
                // The triangle's extent along a coordinate axis lies wholly beyond the box's
                // extent on that axis by more than epsilon, so that axis separates them.
                return false;
            }

            // 2 - Face normal: project all box vertices to the triangle normal and compare with the triangle plane
            double triangleNormalConstant = Normal * Vertices[0];
            var projectionResult = Project(boundingBoxVertices, Normal);
            // Normal·Vertices[0] is the plane's offset (−_planeConstant). The box overlaps the
            // plane only if this value falls within the box corners' projection range, widened by
            // epsilon.
            if (triangleNormalConstant - projectionResult.Max > epsilon
                || (projectionResult.Min - triangleNormalConstant) > epsilon)
            {
                return false;
            }

            // 3 - Cross products of triangle edges and box axes.
            Vector3D edge0 = Vertices[0] - Vertices[1];
            Vector3D edge1 = Vertices[1] - Vertices[2];
            Vector3D edge2 = Vertices[2] - Vertices[0];
            // An edge parallel to a coordinate axis gives a zero cross product; every projection
            // is then 0, so that axis never separates.
            if (IsProjectionsDontIntersects(boundingBoxVertices, Vertices, edge0.CrossProduct(Vector3D.XAxis), epsilon)
                || IsProjectionsDontIntersects(boundingBoxVertices, Vertices, edge0.CrossProduct(Vector3D.YAxis), epsilon)
                || IsProjectionsDontIntersects(boundingBoxVertices, Vertices, edge0.CrossProduct(Vector3D.ZAxis), epsilon)
                || IsProjectionsDontIntersects(boundingBoxVertices, Vertices, edge1.CrossProduct(Vector3D.XAxis), epsilon)
                || IsProjectionsDontIntersects(boundingBoxVertices, Vertices, edge1.CrossProduct(Vector3D.YAxis), epsilon)
                || IsProjectionsDontIntersects(boundingBoxVertices, Vertices, edge1.CrossProduct(Vector3D.ZAxis), epsilon)
                || IsProjectionsDontIntersects(boundingBoxVertices, Vertices, edge2.CrossProduct(Vector3D.XAxis), epsilon)
                || IsProjectionsDontIntersects(boundingBoxVertices, Vertices, edge2.CrossProduct(Vector3D.YAxis), epsilon)
                || IsProjectionsDontIntersects(boundingBoxVertices, Vertices, edge2.CrossProduct(Vector3D.ZAxis), epsilon))
            {
                return false;
            }

            return true;
        }

        private static ProjectionResult Project(IEnumerable<Vector3D> points, Vector3D axis)
        {
            // The infinities let the first point set both bounds; an empty sequence would leave
            // min > max, and the ProjectionResult constructor would throw.
            double min = double.PositiveInfinity;
            double max = double.NegativeInfinity;
            foreach (Vector3D point in points)
            {
                double projection = axis * point;
                if (projection < min)
                {
                    min = projection;
                }

                if (projection > max)
                {
                    max = projection;
                }
            }

            return new ProjectionResult(min, max);
        }

        private bool IsTriangleOutsideBoxEdge(
            Vector3D boundingBoxMin,
            Vector3D boundingBoxMax,
            Func<Vector3D, double> coordinateFunction,
            Vector3D axis,
            double epsilon)
        {
            ProjectionResult triangleProjection = Project(Vertices, axis);
            // The coordinate axes are unit vectors, so the box's projection range on one is just
            // its min and max coordinate, and the corners need not be projected.
            return coordinateFunction(boundingBoxMin) - triangleProjection.Max > epsilon ||
                   triangleProjection.Min - coordinateFunction(boundingBoxMax) > epsilon;
        }

        private static bool IsProjectionsDontIntersects(
            IEnumerable<Vector3D> boxVertices,
            IEnumerable<Vector3D> triangleVertices,
            Vector3D axis,
            double epsilon)
        {
            ProjectionResult boundingBoxProjection = Project(boxVertices, axis);
            ProjectionResult triangleProjection = Project(triangleVertices, axis);

            // The ranges count as disjoint only when the gap exceeds epsilon, so touching or
            // slightly overlapping ranges do not separate.
            return triangleProjection.Min - boundingBoxProjection.Max > epsilon
                   || boundingBoxProjection.Min - triangleProjection.Max > epsilon;
        }

        [Pure]
        public bool Equals(MeshTriangle other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Vertex order matters: the same triangle listed from a different starting vertex
            // compares unequal. Comparison is exact, through Vector3D.Equals.
            return Vertices.SequenceEqual(other.Vertices)
                   && Normal.Equals(other.Normal);
        }

        [Pure]
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var item = obj as MeshTriangle;
            return item != null && Equals(item);
        }

        [Pure]
        public override int GetHashCode()
        {
            // Folds the vertices in order, in step with the order-sensitive Equals, then XORs in
            // the normal's hash.
            return Vertices.Aggregate(0, (current, vertex) => current * 31 + vertex.GetHashCode()) * 397 ^
                   Normal.GetHashCode();
        }
    }

    /// <summary>
    /// Closed interval of scalar projections; the constructor enforces Min &lt;= Max.
    /// </summary>
    public readonly struct ProjectionResult
    {
        public double Min { get; }
        public double Max { get; }

        public ProjectionResult(double min, double max)
        {
            if (min > max)
            {
                throw new ArgumentException("max must be greather then min");
            }

            Min = min;
            Max = max;
        }
    }
}
