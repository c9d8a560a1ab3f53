using System.Collections.Generic;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

/// <summary>
///     Информация о точке пересечения рёбер с целочисленными координатами
/// </summary>
public sealed class IntEdgeIntersectionInfo
{
    /// <summary>
    /// Keeps the exact fractional point together with each edge and that edge's parameter at the
    /// point, so callers can split edges without rounding.
    /// </summary>
    public IntEdgeIntersectionInfo(RationalVector2 point,
        IReadOnlyList<(IntProjectedEdge edge, Rational parameter)> intersectingEdges)
    {
        Point = point;
        IntersectingEdges = intersectingEdges;
    }

    /// <summary>
    ///     Дробная точка пересечения (без округления)
    /// </summary>
    public RationalVector2 Point { get; }

    /// <summary>
    ///     Список рёбер и их параметров в точке пересечения
    /// </summary>
    public IReadOnlyList<(IntProjectedEdge edge, Rational parameter)> IntersectingEdges { get; }
}
