/*
 * Turns a triangle mesh into the edges to draw for a given view direction. The constructor stores
 * vertices, indices and id and precomputes one unit normal per triangle. Each enumeration builds
 * every triangle edge and sorts them so that copies of one undirected edge are adjacent. It then
 * walks each group: an edge of a single triangle is always yielded. An edge shared by two
 * triangles is yielded when exactly one faces the view, or when their normals differ by over 30
 * degrees and one faces it. Edges shared by three or more triangles are skipped.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Threading;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Geometry.Projection;

[PublicAPI]
public sealed class Mesh
{
    // this class materialize significant edges of the mesh for a given view direction
    private const int HardAngleDeg = 30;

    public Mesh(IReadOnlyList<Vector3> vertices, IReadOnlyList<int> indices, int id)
    {
        this.Vertices = vertices;
        this.Indices  = indices;
        this.Id       = id;

        // precompute face normals; degenerate faces get a zero normal.
        int faceCount = indices.Count / 3;
        // Integer division drops trailing indices that do not form a full triangle; face i uses
        // indices 3i, 3i+1 and 3i+2.
        this.Normals = new Vector3[faceCount];
        for (int i = 0; i < faceCount; ++i)
        {
            int idx0 = indices[i * 3];
            int idx1 = indices[(i * 3) + 1];
            int idx2 = indices[(i * 3) + 2];

            Vector3 v0 = vertices[idx0];
            Vector3 v1 = vertices[idx1];
            Vector3 v2 = vertices[idx2];

            Vector3 ab     = v1 - v0;
            Vector3 ac     = v2 - v0;
            Vector3 cross  = Vector3.Cross(ab, ac);
            // A zero normal has a dot product of 0 with any view direction, so such a triangle is
            // treated as not facing the view in MoveNext.
            Vector3 normal = cross.Length() < 1e-6f ? Vector3.Zero : Vector3.Normalize(cross);

            this.Normals[i] = normal;
        }
    }


    public IReadOnlyList<Vector3> Vertices { get; }

    public IReadOnlyList<int> Indices { get; }

    public int Id { get; }

    /// <summary>
    /// Indexed by face number, which is the same number stored in Edge.FaceIndex.
    /// </summary>
    public Vector3[] Normals { get; }

    /// <summary>
    /// Returns a lightweight view, but every GetEnumerator call rebuilds and sorts the full edge
    /// list, so enumerating twice repeats that work.
    /// </summary>
    public SignificantEdgesEnumerable GetSignificantEdges(Vector3 viewDirection, CancellationToken cancellationToken) => new(this, viewDirection, cancellationToken);

    public static Mesh FromMeshData(IMeshData meshData) => new(meshData.Vertices, meshData.Indices, meshData.MeshId);

    public readonly struct SignificantEdgesEnumerable : IEnumerable<OriginalEdge>
    {
        private readonly Mesh _mesh;
        private readonly Vector3 _viewDirection;
        private readonly CancellationToken _cancellationToken;

        public SignificantEdgesEnumerable(Mesh mesh, Vector3 viewDirection, CancellationToken cancellationToken)
        {
            _mesh = mesh;
            _viewDirection = viewDirection;
            _cancellationToken = cancellationToken;
        }

        public SignificantEdgesEnumerator GetEnumerator() => new(_mesh, _viewDirection, _cancellationToken);
        IEnumerator<OriginalEdge> IEnumerable<OriginalEdge>.GetEnumerator() => GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public struct SignificantEdgesEnumerator : IEnumerator<OriginalEdge>
    {
        private readonly Mesh _mesh;
        private readonly Vector3 _viewDirection;
        private readonly CancellationToken _cancellationToken;
        private readonly float _cosThreshold;
        private readonly List<Edge> _edges;
        private readonly HashSet<(int, int)> _processedEdgeKeys;
        private int _edgeIndex;
        private OriginalEdge _current;

        public SignificantEdgesEnumerator(Mesh mesh, Vector3 viewDirection, CancellationToken cancellationToken)
        {
            _mesh = mesh;
            _viewDirection = viewDirection;
            _cancellationToken = cancellationToken;
            // cos 30° is about 0.866; two unit normals whose dot product is below it are more than
            // 30 degrees apart.
            _cosThreshold = MathF.Cos(HardAngleDeg * (MathF.PI / 180f));
            int faceCount = mesh.Indices.Count / 3;
            // Each face contributes three edges. Edge stores the smaller vertex index first, so an
            // edge shared by two faces gets the same (V0, V1) from both.
            _edges = new List<Edge>(faceCount * 3);
            _processedEdgeKeys = new HashSet<(int, int)>();
            _edgeIndex = 0;
            _current = default;

            IReadOnlyList<int> indices = mesh.Indices;
            for (int face = 0; face < faceCount; ++face)
            {
                var i0 = indices[face * 3];
                var i1 = indices[(face * 3) + 1];
                var i2 = indices[(face * 3) + 2];

                _edges.Add(new Edge(i0, i1, face));
                _edges.Add(new Edge(i1, i2, face));
                _edges.Add(new Edge(i2, i0, face));
            }

            // Sorting by (V0, V1) makes all copies of an undirected edge contiguous. FaceIndex is
            // not compared, so the order inside a group is arbitrary.
            _edges.Sort();
        }

        public OriginalEdge Current => _current;

        object? System.Collections.IEnumerator.Current => _current;

        /// <summary>
        /// Scans forward group by group and stops at the first group that qualifies, with
        /// _edgeIndex keeping the position between calls; returns false once every group is
        /// consumed.
        /// </summary>
        public bool MoveNext()
        {
            IReadOnlyList<Vector3> vertices = _mesh.Vertices;

            while (_edgeIndex < _edges.Count)
            {
                _cancellationToken.ThrowIfCancellationRequested();

                // get the next run of edges with the same (V0, V1)
                var groupStart = _edgeIndex;
                var groupEnd = groupStart;
                var key = (_edges[groupStart].V0, _edges[groupStart].V1);

                while (_edgeIndex < _edges.Count &&
                    _edges[_edgeIndex].V0 == key.Item1 &&
                    _edges[_edgeIndex].V1 == key.Item2)
                {
                    ++_edgeIndex;
                }

                groupEnd = _edgeIndex;
                int count = groupEnd - groupStart;

                // A single copy means a boundary edge with no neighbouring triangle, and it is
                // yielded regardless of facing.
                if (count == 1)
                {
                    // The key set records yielded edges, so each (V0, V1) is returned at most once
                    // per enumeration.
                    if (_processedEdgeKeys.Add(key))
                    {
                        _current = new OriginalEdge(
                            _mesh.Id,
                            vertices[key.Item1],
                            vertices[key.Item2]
                        );
                        return true;
                    }
                    continue;
                }

                if (count == 2)
                {
                    var edgeA = _edges[groupStart];
                    var edgeB = _edges[groupStart + 1];
                    Vector3 normA = _mesh.Normals[edgeA.FaceIndex];
                    Vector3 normB = _mesh.Normals[edgeB.FaceIndex];

                    // A positive dot product counts as facing the view; zero or negative does not.
                    float dotNormA = Vector3.Dot(normA, _viewDirection);
                    float dotNormB = Vector3.Dot(normB, _viewDirection);

                    // one face is front - another is back => contour, yield edge once
                    if (dotNormA > 0 && dotNormB <= 0 || dotNormA <= 0 && dotNormB > 0)
                    {
                        if (_processedEdgeKeys.Add(key))
                        {
                            _current = new OriginalEdge(
                                _mesh.Id,
                                vertices[key.Item1],
                                vertices[key.Item2]
                            );
                            return true;
                        }
                    }
                    else
                    {
                        // hard angle between faces (any face toward view)
                        bool isHardAngle = Vector3.Dot(normA, normB) < _cosThreshold;
                        // Normals 90 degrees apart have a dot product of 0, which is below 0.866,
                        // so that crease is drawn if either face has a positive dot with the view;
                        // a crease between two faces that both point away is never drawn.
                        bool anyFacingView = dotNormA > 0 || dotNormB > 0;

                        if (isHardAngle && anyFacingView)
                        {
                            if (_processedEdgeKeys.Add(key))
                            {
                                _current = new OriginalEdge(
                                    _mesh.Id,
                                    vertices[key.Item1],
                                    vertices[key.Item2]
                                );
                                return true;
                            }
                        }
                    }
                }
                // else: >2 adjacent faces (non-manifold) => ignore
            }

            return false;
        }

        /// <summary>
        /// Rewinds to the first group and forgets the yielded keys; the sorted edge list is reused.
        /// </summary>
        public void Reset()
        {
            _edgeIndex = 0;
            _processedEdgeKeys.Clear();
        }

        public void Dispose()
        {
            // Nothing to dispose
        }
    }
}
