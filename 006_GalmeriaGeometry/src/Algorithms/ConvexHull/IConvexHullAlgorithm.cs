/*
 * Contract for hull algorithms: takes points and returns hull vertices as an ordered list that
 * ConvexHull walks as a polygon.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;

namespace Galmeria.Geometry.Algorithms.ConvexHull
{
    public interface IConvexHullAlgorithm
    {
        IReadOnlyList<Point2D> Scan(IReadOnlyCollection<Point2D> pointHashSet);
    }
}
