namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public interface ISweepLineStatus
{
    void Insert(ProjectedEdge edge);
    void Remove(ProjectedEdge edge);
    /// <summary>
    /// Returns an array of two: the left neighbor, then the right one, either of which may be null.
    /// </summary>
    ProjectedEdge?[] GetNeighbors(ProjectedEdge edge);

    /// <summary>
    /// Обновляет порядок отрезков в sweep-line статусе
    /// </summary>
    void UpdateOrder(float sweepLineY);

    /// <summary>
    /// Количество активных отрезков
    /// </summary>
    int Count { get; }
}
