/*
 * Builds a convex hull from a point collection through an injected algorithm and computes the
 * enclosed area. The constructor rejects null arguments and fewer than three points, then stores
 * the vertex list the algorithm returns as is. CalculateArea treats that list as a closed polygon
 * in list order, so it needs the algorithm to return hull vertices in traversal order.
 */
using System;
using System.Collections.Generic;
using Galmeria.Extensions;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Algorithms.ConvexHull
{
    [PublicAPI]
    public sealed class ConvexHull
    {
        public IReadOnlyList<Point2D> Points { get; }

        public ConvexHull(IReadOnlyCollection<Point2D> allPoints, IConvexHullAlgorithm algorithm)
        {
            Guard.ThrowIf.Argument.IsNull(allPoints);
            Guard.ThrowIf.Argument.IsNull(algorithm);

            if (allPoints.Count < 3)
            {
                throw new ArgumentException("The contour must consist of at least 3 points");
            }

            Points = algorithm.Scan(allPoints);
        }

        /// <summary>
        /// Вычисляет площадь замкнутого контура по формуле Лейбница
        /// </summary>
        [Pure]
        public Square CalculateArea()
        {
            double crossProduct = 0;

            for (int pointIndex = 0; pointIndex < Points.Count; pointIndex++)
            {
                // Each term pairs a vertex with the next one, and the last vertex wraps back to
                // index 0 so the closing edge is counted too.
                crossProduct += Points[pointIndex].ToVector()
                    .CrossProduct(
                        Points[pointIndex == Points.Count - 1 ? 0 : pointIndex + 1]
                            .ToVector()
                    );
            }

            // Math.Abs makes the area the same whether the vertices run clockwise or
            // counterclockwise.
            return Square.FromM2(Math.Abs(crossProduct) / 2d);
        }
    }
}
