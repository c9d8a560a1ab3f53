using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

/// <summary>
///     Событие для алгоритма поиска пересечений (sweep-line)
/// </summary>
public sealed class Event
{
    /// <summary>
    /// Holds an event type and the float-projected edge it belongs to.
    /// </summary>
    public Event(EventType type, ProjectedEdge edge)
    {
        Type = type;
        Edge = edge;
    }

    public EventType Type { get; }

    /// <summary>
    ///     Связанное с событием ребро
    /// </summary>
    public ProjectedEdge Edge { get; }
}
