using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

internal sealed class SegmentSplitter
{
    /// <summary>
    /// Splits edges at their intersection points and returns an enumerable sequence of resulting segments.
    /// </summary>
    /// <remarks>
    /// This enumerable refers to the provided intersection data and iterates lazily. If the original edge is
    /// shorter than the floating-point threshold, the sequence is empty.
    /// </remarks>
    /// <param name="edgeIntersections">An <see cref="Intersection"/> object containing the original edge and an array of intersection positions.</param>
    /// <param name="cancellationToken">A cancellation token to observe while enumerating the segments.</param>
    /// <returns>An enumerable sequence of <see cref="Segment"/> objects representing the split edge segments.</returns>
    public static Enumerable SplitEdgesAtIntersectionsAsEnumerable(Intersection edgeIntersections, CancellationToken cancellationToken) =>
        new(edgeIntersections, cancellationToken);

    /// <summary>
    /// A foreach over this struct binds to the public struct GetEnumerator, so no enumerator is
    /// boxed.
    /// </summary>
    public readonly struct Enumerable : IEnumerable<Segment>
    {
        private readonly Intersection _edgeIntersections;
        private readonly CancellationToken _cancellationToken;

        public Enumerable(Intersection edgeIntersections, CancellationToken cancellationToken)
        {
            _edgeIntersections = edgeIntersections;
            _cancellationToken = cancellationToken;
        }

        public Enumerator GetEnumerator() => new(_edgeIntersections, _cancellationToken);

        IEnumerator<Segment> IEnumerable<Segment>.GetEnumerator() => GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Reads the parameters in adjacent pairs, so n parameters give at most n - 1 segments and
    /// fewer than two give none. Reset throws; to enumerate again, ask the Enumerable for a new
    /// enumerator.
    /// </summary>
    public struct Enumerator : IEnumerator<Segment>
    {
        private readonly Intersection _edgeIntersections;
        private int _paramIndex;
        private readonly int _count;
        private readonly Vector3 _start;
        private readonly Vector3 _end;
        private readonly int _meshId;
        private readonly float _edgeLen;
        private readonly CancellationToken _cancellationToken;

        public Segment Current { get; private set; }

        object IEnumerator.Current => Current;

        public Enumerator(Intersection edgeIntersections, CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            _edgeIntersections = edgeIntersections;
            _paramIndex = 0;
            _count = edgeIntersections.Count;

            var originalEdge = edgeIntersections.OriginalEdge;

            _start = originalEdge.Start;
            _end = originalEdge.End;
            _meshId = originalEdge.MeshId;
            _edgeLen = Vector3.Distance(_start, _end);

            Current = default;
        }

        public bool MoveNext()
        {
            // Checked on every call, so an edge shorter than the threshold yields nothing whatever
            // the parameters are.
            if (_edgeLen < 1e-07f)
            {
                return false;
            }

            while (_paramIndex < _count - 1)
            {
                // Checked once per parameter pair, including pairs that are then skipped.
                _cancellationToken.ThrowIfCancellationRequested();

                var t1 = _edgeIntersections[_paramIndex];
                var t2 = _edgeIntersections[_paramIndex + 1];

                // Advanced before the skip checks so a rejected pair is not tried again.
                _paramIndex++;

                // For example, parameters [0, 0.5, 0.5, 1] on an edge of length 2 give the
                // segments 0 to 1 and 1 to 2; the repeated 0.5 pair is dropped.
                if (t1.Equals(t2))
                {
                    continue;
                }

                var start = Vector3.Lerp(_start, _end, t1);
                var end = Vector3.Lerp(_start, _end, t2);

                // Distinct but nearly equal parameters can still give a segment below the
                // threshold, and those are dropped as well.
                if (Vector3.Distance(start, end) < 1e-07f)
                {
                    continue;
                }

                Current = new Segment(start, end, _meshId);
                return true;
            }

            return false;
        }

        public void Reset() => throw new NotSupportedException();

        /// <summary>
        /// Releases any resources used by the enumerator.
        /// </summary>
        public void Dispose() { }
    }
}
