/*
 * Finds the points where pairs of integer-coordinate edges meet and gives each hit as an exact
 * rational point with both edges' parameters. A sweep over events sorted by Y, then X, keeps an
 * active list ordered by X at the sweep line, tests newly adjacent edges and queues the crossings
 * it finds. When an event lands on a known crossing, the sweep pairs up all edges through that
 * point. Afterwards every pair of input edges is tested directly and grouped by point, and a
 * shared seen set reports each pair of edges once per point. Parallel or collinear pairs get no
 * point from the exact test and are not reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public sealed class IntSweepLineAlgorithm
{
    /// <summary>
    /// Cancellation is checked once per queued event; the pairwise passes after the sweep run
    /// without checks.
    /// </summary>
    public IReadOnlyList<IntEdgeIntersectionInfo> FindIntersections(
        IReadOnlyList<IntProjectedEdge> projectedEdges,
        CancellationToken cancellationToken = default)
    {
        // 1. Подготовка событий
        var events = new List<Event>(projectedEdges.Count * 2);
        foreach (var edge in projectedEdges)
        {
            // Events use Start and End as they are stored in the edge, without reordering them by
            // Y.
            events.Add(new Event(edge.Start, EventType.Start, edge));
            events.Add(new Event(edge.End, EventType.End, edge));
        }

        // On the same point, Start (0) sorts before End (1), so an edge that begins where another
        // ends is inserted before the other leaves and both get a neighbour test.
        events.Sort((a, b) =>
        {
            int result = a.Point.Y.CompareTo(b.Point.Y);
            if (result == 0) result = a.Point.X.CompareTo(b.Point.X);
            if (result == 0) return a.Type.CompareTo(b.Type);
            return result;
        });

        // 2. Инициализация
        var activeEdges = new List<IntProjectedEdge>();
        var intersections = new List<IntEdgeIntersectionInfo>();
        // Keys are (edge, edge, point); IntProjectedEdge does not override Equals, so edges match
        // by reference.
        var seen = new HashSet<(IntProjectedEdge, IntProjectedEdge, RationalVector2)>();
        // Sorted events are copied into a FIFO queue; crossing events found later are appended
        // after all of them rather than placed in sorted position.
        var eventQueue = new Queue<Event>(events);
        // Holds the crossing points already queued or met at the current event; the point check
        // after the switch reads it.
        var processedIntersections = new HashSet<RationalVector2>(); // Для предотвращения дублирования

        // 3. Обработка событий
        while (eventQueue.Count > 0)
        {
            var current = eventQueue.Dequeue();
            cancellationToken.ThrowIfCancellationRequested();

            switch (current.Type)
            {
                case EventType.Start:
                    // Добавляем ребро в активные
                    int index = activeEdges.BinarySearch(
                        current.Edge, new EdgeComparer(current.Point.Y));
                    // A negative result is the complement of the insertion position; when X values
                    // tie, whichever equal position the search returns is used.
                    if (index < 0) index = ~index;
                    // After insertion, only the new edge's immediate left and right neighbours are
                    // tested against it.
                    activeEdges.Insert(index, current.Edge);

                    // Проверка пересечений с соседями
                    if (index > 0)
                        TryAddIntersectionEvent(activeEdges[index - 1], current.Edge, eventQueue,
                            processedIntersections, current.Point);
                    if (index < activeEdges.Count - 1)
                        TryAddIntersectionEvent(current.Edge, activeEdges[index + 1], eventQueue,
                            processedIntersections, current.Point);
                    break;

                case EventType.End:
                    // Проверка пересечений ДО удаления (для пересечений в конечных точках)
                    int endIndex = activeEdges.FindIndex(e => ReferenceEquals(e, current.Edge));
                    // Found by a linear search by reference; an edge that is not in the active
                    // list is skipped.
                    if (endIndex >= 0)
                    {
                        // Removing the edge makes its left and right neighbours adjacent, so that
                        // pair is tested first.
                        if (endIndex > 0 && endIndex < activeEdges.Count - 1)
                            TryAddIntersectionEvent(activeEdges[endIndex - 1], activeEdges[endIndex + 1], eventQueue,
                                processedIntersections, current.Point);

                        activeEdges.RemoveAt(endIndex);
                    }

                    break;
            }

            // Альтернативная проверка: проверяем все возможные пересечения в данной точке
            // Это особенно важно для пересечений в конечных точках
            var rationalPoint = new RationalVector2(
                new Rational(current.Point.X, 1),
                new Rational(current.Point.Y, 1));

            // This block runs only when the current event point, taken as a whole-number rational,
            // equals a crossing already in processedIntersections.
            if (processedIntersections.Contains(rationalPoint))
            {
                // The filter checks the parameter from only one coordinate, so edges that miss the
                // point can pass it, and the exact intersection test below removes them. Example:
                // edge (0,0)-(4,2) and point (2,5) give 1/2.
                var edgesAtPoint = projectedEdges.Where(e =>
                        GetSegmentParameterRational(rationalPoint, e.Start, e.End) >= Rational.Zero &&
                        GetSegmentParameterRational(rationalPoint, e.Start, e.End) <= Rational.One)
                    .ToList();

                for (int i = 0; i < edgesAtPoint.Count; i++)
                for (int j = i + 1; j < edgesAtPoint.Count; j++)
                {
                    var edgeA = edgesAtPoint[i];
                    var edgeB = edgesAtPoint[j];
                    var intersectionPoint = IntGeometryUtils.GetIntersectionPointRational(
                        edgeA.Start, edgeA.End, edgeB.Start, edgeB.End);
                    // Only pairs whose exact crossing is this very point are recorded.
                    if (intersectionPoint.HasValue && intersectionPoint.Value.Equals(rationalPoint))
                    {
                        int hashA = edgeA.GetHashCode();
                        int hashB = edgeB.GetHashCode();
                        var key = hashA < hashB ? (edgeA, edgeB, rationalPoint) : (edgeB, edgeA, rationalPoint);
                        if (!seen.Contains(key))
                        {
                            AddIntersectionPoint(rationalPoint, edgeA, edgeB, intersections, seen);
                        }
                    }
                }
            }
        }

        // 4. Таблица пересечений
        var intersectionMap = new Dictionary<RationalVector2, List<IntProjectedEdge>>();

        // Every pair of input edges is tested here, O(n²), so crossings the sweep missed are still
        // found.
        for (int i = 0; i < projectedEdges.Count; i++)
        for (int j = i + 1; j < projectedEdges.Count; j++)
        {
            var edgeA = projectedEdges[i];
            var edgeB = projectedEdges[j];

            var intersectionPoint = IntGeometryUtils.GetIntersectionPointRational(
                edgeA.Start, edgeA.End, edgeB.Start, edgeB.End);

            // Edges are grouped by exact crossing point; three edges through one point form one
            // group of three.
            if (intersectionPoint.HasValue)
            {
                // Добавляем ребра в соответствующие пересечения
                if (!intersectionMap.TryGetValue(intersectionPoint.Value, out var edges))
                {
                    edges = new List<IntProjectedEdge>();
                    intersectionMap[intersectionPoint.Value] = edges;
                }

                // Contains compares by reference, which keeps each edge once per group.
                if (!edges.Contains(edgeA)) edges.Add(edgeA);
                if (!edges.Contains(edgeB)) edges.Add(edgeB);
            }
        }

        // 5. Генерация пересечений для групп рёбер
        foreach (var kvp in intersectionMap)
        {
            var pt = kvp.Key;
            var edges = kvp.Value;

            // Добавляем пересечения между всеми парами рёбер в группе
            for (int i = 0; i < edges.Count; i++)
            for (int j = i + 1; j < edges.Count; j++)
            {
                // Every pair within a group is recorded, so k edges through one point give
                // k(k-1)/2 entries, less any pairs the sweep already recorded.
                var a = edges[i];
                var b = edges[j];
                int hashA = a.GetHashCode();
                int hashB = b.GetHashCode();
                var key = hashA < hashB ? (a, b, pt) : (b, a, pt);
                if (!seen.Contains(key))
                {
                    AddIntersectionPoint(pt, a, b, intersections, seen);
                }
            }
        }

        // Entries keep discovery order: results from the sweep come first, then the pairwise
        // results grouped by point.
        return intersections;
    }

    private void TryAddIntersection(
        IntProjectedEdge a,
        IntProjectedEdge b,
        List<IntEdgeIntersectionInfo> intersections,
        HashSet<(IntProjectedEdge, IntProjectedEdge, RationalVector2)> seen)
    {
        // Перекрытие коллинеарных рёбер
        if (IntGeometryUtils.AreCollinear(a.Start, a.End, b.Start) &&
            IntGeometryUtils.AreCollinear(a.Start, a.End, b.End))
        {
            long aMinX = Math.Min(a.Start.X, a.End.X), aMaxX = Math.Max(a.Start.X, a.End.X);
            long bMinX = Math.Min(b.Start.X, b.End.X), bMaxX = Math.Max(b.Start.X, b.End.X);
            long overlapMinX = Math.Max(aMinX, bMinX), overlapMaxX = Math.Min(aMaxX, bMaxX);

            long aMinY = Math.Min(a.Start.Y, a.End.Y), aMaxY = Math.Max(a.Start.Y, a.End.Y);
            long bMinY = Math.Min(b.Start.Y, b.End.Y), bMaxY = Math.Max(b.Start.Y, b.End.Y);
            long overlapMinY = Math.Max(aMinY, bMinY), overlapMaxY = Math.Min(aMaxY, bMaxY);

            if (overlapMinX < overlapMaxX || overlapMinY < overlapMaxY)
            {
                // Добавляем пересечения только в конечных точках перекрытия
                var overlapStart = a.Start.X != a.End.X
                    ? new RationalVector2(new Rational(overlapMinX, 1), new Rational(a.Start.Y, 1))
                    : new RationalVector2(new Rational(a.Start.X, 1), new Rational(overlapMinY, 1));
                var overlapEnd = a.Start.X != a.End.X
                    ? new RationalVector2(new Rational(overlapMaxX, 1), new Rational(a.Start.Y, 1))
                    : new RationalVector2(new Rational(a.Start.X, 1), new Rational(overlapMaxY, 1));

                AddIntersectionPoint(overlapStart, a, b, intersections, seen);
                AddIntersectionPoint(overlapEnd, a, b, intersections, seen);
            }

            return; // Не добавляем пересечение в серединной точке
        }

        // Общий случай: пересечение в одной точке (используем точные дробные вычисления)
        var pt = IntGeometryUtils.GetIntersectionPointRational(a.Start, a.End, b.Start, b.End);
        if (!pt.HasValue) return;

        AddIntersectionPoint(pt.Value, a, b, intersections, seen);
    }

    private void AddIntersectionPoint(
        RationalVector2 pt,
        IntProjectedEdge a,
        IntProjectedEdge b,
        List<IntEdgeIntersectionInfo> intersections,
        HashSet<(IntProjectedEdge, IntProjectedEdge, RationalVector2)> seen)
    {
        // Для детерминированного результата независимо от порядка рёбер
        // используем сортировку по хэш-коду для формирования ключа
        int hashA = a.GetHashCode();
        int hashB = b.GetHashCode();
        // Ordering the pair by hash code makes (a, b) and (b, a) the same key; the stored entry
        // keeps a and b in their given order.
        var key = hashA < hashB ? (a, b, pt) : (b, a, pt);

        if (seen.Contains(key)) return;
        seen.Add(key);

        // Each parameter is the point's position along that edge, 0 at Start and 1 at End.
        var tA = GetSegmentParameterRational(pt, a.Start, a.End);
        var tB = GetSegmentParameterRational(pt, b.Start, b.End);
        intersections.Add(new IntEdgeIntersectionInfo(pt,
            new[] { (a, tA), (b, tB) }));
    }

    private static Rational GetSegmentParameterRational(RationalVector2 point, IntVector2 start, IntVector2 end)
    {
        // Для вертикальных/горизонтальных рёбер используем более простой и точный расчёт
        long dx = end.X - start.X;
        long dy = end.Y - start.Y;

        // X is used whenever the edge is not vertical, and a vertical edge falls back to Y.
        // Example: edge (0,0)-(4,2) and point (2,1) give 2/4.
        if (dx != 0)
            return (point.X - new Rational(start.X, 1)) / new Rational(dx, 1);

        if (dy != 0)
            return (point.Y - new Rational(start.Y, 1)) / new Rational(dy, 1);

        // A zero-length edge has no direction, so it gets parameter zero.
        return Rational.Zero; // Вырожденное ребро
    }

    /// <summary>
    /// Tests one adjacent pair, queues at most one event and never records a result itself.
    /// </summary>
    private void TryAddIntersectionEvent(
        IntProjectedEdge a,
        IntProjectedEdge b,
        Queue<Event> eventQueue,
        HashSet<RationalVector2> processedIntersections,
        IntVector2 currentPoint)
    {
        var intersectionPoint = IntGeometryUtils.GetIntersectionPointRational(
            a.Start, a.End, b.Start, b.End);

        if (intersectionPoint.HasValue)
        {
            // Проверяем, что это новое пересечение и находится справа/ниже текущей точки
            if (!processedIntersections.Contains(intersectionPoint.Value))
            {
                // Only crossings after the current point in sweep order are queued, meaning
                // greater Y, or equal Y and greater X.
                if (intersectionPoint.Value.Y > new Rational(currentPoint.Y, 1) ||
                    (intersectionPoint.Value.Y == new Rational(currentPoint.Y, 1) &&
                     intersectionPoint.Value.X > new Rational(currentPoint.X, 1)))
                {
                    // Преобразуем дробную точку в целочисленную для события
                    var intCoords = new IntVector2(
                        intersectionPoint.Value.X.Numerator / intersectionPoint.Value.X.Denominator,
                        intersectionPoint.Value.Y.Numerator / intersectionPoint.Value.Y.Denominator
                    );

                    // The event point above truncates each coordinate toward zero (7/2 becomes 3,
                    // -7/2 becomes -3), while the exact rational crossing goes into
                    // processedIntersections. The event is a Start for edge a, so processing it
                    // inserts a into the active list again at that point.
                    var eventType = EventType.Start;
                    var newEvent = new Event(intCoords, eventType, a);
                    eventQueue.Enqueue(newEvent);
                    processedIntersections.Add(intersectionPoint.Value);
                }
                else if (intersectionPoint.Value.Y == new Rational(currentPoint.Y, 1) &&
                         intersectionPoint.Value.X == new Rational(currentPoint.X, 1))
                {
                    // Пересечение в текущей точке - добавляем в обработанные
                    processedIntersections.Add(intersectionPoint.Value);
                }
            }
        }
    }

    /// <summary>
    ///     Тип события для алгоритма поиска пересечений (совместимость)
    /// </summary>
    private enum EventType
    {
        /// <summary>
        /// Start must stay below End, because the event sort breaks ties by this value.
        /// </summary>
        Start,
        End
    }

    /// <summary>
    ///     Событие для алгоритма поиска пересечений (с целочисленными координатами)
    /// </summary>
    private sealed class Event
    {
        public Event(IntVector2 point, EventType type, IntProjectedEdge edge)
        {
            Point = point;
            Type = type;
            Edge = edge;
        }

        public IntVector2 Point { get; }
        public EventType Type { get; }
        public IntProjectedEdge Edge { get; }
    }

    /// <summary>
    /// Orders edges by the X at which they cross the sweep line at _sweepY.
    /// </summary>
    private class EdgeComparer : IComparer<IntProjectedEdge>
    {
        private readonly long _sweepY;

        public EdgeComparer(long sweepY) => _sweepY = sweepY;

        public int Compare(IntProjectedEdge? a, IntProjectedEdge? b)
        {
            long xA = GetXAtY(a!, _sweepY), xB = GetXAtY(b!, _sweepY);
            return xA.CompareTo(xB);
        }

        private long GetXAtY(IntProjectedEdge edge, long y)
        {
            // A horizontal edge has no single X on the line, so it is placed by its Start.
            if (edge.Start.Y == edge.End.Y) return edge.Start.X;
            var t = new Rational(y - edge.Start.Y, edge.End.Y - edge.Start.Y);
            // X comes from long division that truncates toward zero: edge (0,0)-(3,2) at y = 1
            // gives t = 1/2 and X = 3/2 = 1.
            return edge.Start.X + t.Numerator * (edge.End.X - edge.Start.X) / t.Denominator;
        }
    }
}
