/*
 * Graham scan. It picks the lowest point, with the smallest X on ties, as the pivot. It orders the
 * other points by a trigonometry-free pseudo-angle around the pivot and keeps one point per angle.
 * It then sweeps them with a list used as a stack, popping the top while the turn test is
 * non-negative. The pseudo-angle from CalculateAngleValue is the key of a SortedSet, and its
 * comparer breaks ties by distance from the pivot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Extensions;
using Galmeria.Geometry.Objects;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Algorithms.ConvexHull
{
    [PublicAPI]
    public sealed class GrahamScanAlgorithm : IConvexHullAlgorithm
    {
        /// <summary>
        /// Сортирует точки массива тем самым вычисляя грани выпуклой оболочки
        /// </summary>
        [Pure]
        public IReadOnlyList<Point2D> Scan(IReadOnlyCollection<Point2D> pointsCollection)
        {
            Guard.ThrowIf.Argument.IsNull(pointsCollection);

            if (pointsCollection.Count < 3)
            {
                throw new InvalidOperationException("The contour must consist of at least 3 points");
            }

            // Copies the input so that removing the pivot below does not touch the caller's
            // collection.
            List<Point2D> points = pointsCollection.ToList();

            // Нахождение точки с наименьшей ординатой
            Point2D lowestPoint = GetLowestPoint(points);

            // Временно убираем, чтобы не участвовал в расчетах
            points.Remove(lowestPoint);

            // Вычисляем по сокращенному углу и упорядочиваем
            List<Point2D> sortedList = SortByAngleValue(lowestPoint, points);

            // After the pivot is removed and equal angles are collapsed, fewer than two points
            // remain when, for example, every other point lies on one ray from the pivot.
            if (sortedList.Count < 2)
            {
                throw new InvalidOperationException("Failed to calculate convex hull");
            }

            // The stack is seeded with the pivot and the first two sorted points, which is why the
            // sweep starts at index 2.
            var sortedPoints = new List<Point2D> { lowestPoint, sortedList[0], sortedList[1] };

            // index advances only when a point is pushed; after a pop, the same point is tested
            // again against the new top.
            for (int index = 2; index < sortedList.Count;)
            {
                Point2D currentPoint = sortedList[index];

                // The Count > 1 check keeps both stack indexes valid; once only the pivot is left,
                // the point is pushed unconditionally.
                if (sortedPoints.Count > 1
                    && GetDirectionOfRotation(
                        currentPoint,
                        sortedPoints[sortedPoints.Count - 1],
                        sortedPoints[sortedPoints.Count - 2]) >= 0)
                {
                    // A non-negative result, which the method summary reads as a clockwise turn or
                    // collinear points, means the top cannot be a hull vertex.
                    sortedPoints.RemoveAt(sortedPoints.Count - 1);
                }
                else
                {
                    sortedPoints.Add(currentPoint);
                    index++;   
                }
            }

            return sortedPoints;
        }

        private static List<Point2D> SortByAngleValue(Point2D lowestPoint, List<Point2D> points)
        {
            // Compare never returns 0, so Add never rejects a pair as a duplicate, even for
            // identical points.
            var angleValuesSet = new SortedSet<PointAnglePair>(new PointAnglePair.Comparer(lowestPoint));

            for (int index = 0; index < points.Count; index++)
            {
                Point2D point = points[index];
                double angleValue = CalculateAngleValue(lowestPoint, point);
                angleValuesSet.Add(new PointAnglePair(point, angleValue));
            }

            // Reset points to return
            var sortedPoints = new List<Point2D>(points.Count);

            // исключим из списка точки с одинаковым значением угла
            double previousAngle = double.MinValue; // Чтобы первая точка всегда добавлялась
            foreach (PointAnglePair angleValue in angleValuesSet)
            {
                // Among equal angles the comparer puts the farthest point first, so it is kept and
                // nearer collinear points are dropped. The comparison is against the last kept
                // angle, not the last one seen.
                if (!angleValue.AngleValue.EqualsWithEpsilon(previousAngle))
                {
                    previousAngle = angleValue.AngleValue;
                    sortedPoints.Add(angleValue.Point);
                }
            }

            return sortedPoints;
        }

        [Pure]
        private static double CalculateAngleValue(Point2D self, Point2D other)
        {
            // определить сокращенное значение угла
            double dx = other.X - self.X;
            double dy = other.Y - self.Y;
            double absSum = Math.Abs(dx) + Math.Abs(dy);
            // dy/(|dx|+|dy|) lies in [-1, 1], and the branches below lay the quadrants out in
            // increasing order. For example, (0,1) gives 1, (1,1) gives 0.5, (-1,1) gives
            // 2-0.5=1.5, and (-1,0) gives 2. A point coinciding with the pivot falls through with
            // 40, above every other value, so it sorts last.
            double angleValue = absSum.IsZero() ? 40 : dy / absSum;

            if (dx < 0)
            {
                // A point to the left maps into (1, 3], reversing the sign so the value grows as
                // the angle grows.
                return 2 - angleValue;
            }

            if (dy < 0)
            {
                // Below the pivot with dx >= 0 maps into [3, 4).
                return 4 + angleValue;
            }

            return angleValue;
        }

        private static Point2D GetLowestPoint(List<Point2D> points)
        {
            // The loop visits every point, including the first, and replaces the candidate on a
            // lower Y. On a Y equal within epsilon it replaces the candidate only on a smaller X.
            Point2D lowestPoint = points[0];
            for (int index = 0; index < points.Count; index++)
            {
                Point2D point = points[index];
                if ((point.Y < lowestPoint.Y)
                    || (point.Y.EqualsWithEpsilon(lowestPoint.Y) && (point.X < lowestPoint.X)))
                {
                    lowestPoint = point;
                }
            }

            return lowestPoint;
        }

        /// <summary>
        /// Поворот: если >0 → по часовой, <0 → против часовой, =0 → коллинеарно
        /// </summary>
        private static double GetDirectionOfRotation(Point2D sortedPoint, Point2D top, Point2D nextToTop)
        {
            Vector2D sortedVector = sortedPoint.ToVector();
            Vector2D topVector = top.ToVector();
            Vector2D nextToTopVector = nextToTop.ToVector();
            // Cross product of the vectors from the second-to-top point to the candidate and to
            // the top; its sign is the turn direction that Scan tests.
            return (sortedVector - nextToTopVector).CrossProduct(topVector - nextToTopVector);
        }

        /// <summary>
        /// Couples a point with its precomputed pseudo-angle, so the angle is computed once per
        /// point rather than on every comparison.
        /// </summary>
        private readonly struct PointAnglePair
        {
            public readonly double AngleValue;
            public readonly Point2D Point;

            public PointAnglePair(Point2D point, double angleValue)
            {
                Point = point;
                AngleValue = angleValue;
            }

            public readonly struct Comparer : IComparer<PointAnglePair>
            {
                private readonly Vector2D _lowestPointVector;

                public Comparer(Point2D lowestPoint)
                {
                    _lowestPointVector = lowestPoint.ToVector();
                }

                /// <summary>
                /// Orders by angle first; on exactly equal angles, the point farther from the pivot
                /// sorts first. Equal distances return 1 rather than 0.
                /// </summary>
                public int Compare(PointAnglePair x, PointAnglePair y)
                {
                    double xAngleValue = x.AngleValue;
                    double yAngleValue = y.AngleValue;

                    if (xAngleValue < yAngleValue)
                    {
                        return -1;
                    }

                    if (xAngleValue > yAngleValue)
                    {
                        return 1;
                    }

                    double xVectorLength = (x.Point.ToVector() - _lowestPointVector).Length();
                    double yVectorLength = (y.Point.ToVector() - _lowestPointVector).Length();
                    return !(yVectorLength < xVectorLength)
                        ? 1
                        : -1;
                }
            }
        }
    }
}
