/*
 * Counts intersection results: no points, exactly one point, or infinitely many points.
 */
namespace Galmeria.Geometry;

enum NumberOfIntersectionPoints
{
    Zero,
    One,
    Infinity
}
