/*
 * Builds a half-edge mesh from indexed triangle data and answers view-dependent edge queries on
 * it. FromMeshData first creates the vertices. It then creates one face and three half-edges per
 * index triple, and finally pairs opposite half-edges in one pass. Face walks follow Next links,
 * and vertex walks collect the half-edges leaving a vertex. Silhouette and hard-edge tests compare
 * stored face normals with a view direction or with each other. Vertex normals are computed on
 * first request and cached per vertex Id.
 */
using System.Collections.Concurrent;
using System.Numerics;

using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Extensions;

using Guard;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Data;

public sealed class HalfEdgeMesh
{
    /// <summary>
    /// List order is creation order. It decides which half-edge of a pair the deduplicating queries
    /// return: the earlier-created one.
    /// </summary>
    private readonly List<HalfEdgeVertex> _vertices;
    private readonly List<HalfEdge> _halfEdges;
    private readonly List<HalfEdgeFace> _faces;
    /// <summary>
    /// Filled on first request by CalculateVertexNormal and keyed by vertex Id. No method here
    /// removes entries, so a cached normal is reused for the mesh's lifetime.
    /// </summary>
    private readonly ConcurrentDictionary<int, Vector3> _vertexNormalCache;

    /// <summary>
    /// Each counter is the next Id to hand out. Ids start at zero and every create call appends, so
    /// an element's Id equals its list index; FromMeshData relies on this when it looks vertices up
    /// by index.
    /// </summary>
    private int _nextVertexId;
    private int _nextHalfEdgeId;
    private int _nextFaceId;

    public int Id { get; }

    public IReadOnlyList<HalfEdgeVertex> Vertices => this._vertices;

    public IReadOnlyList<HalfEdge> HalfEdges => this._halfEdges;

    public IReadOnlyList<HalfEdgeFace> Faces => this._faces;

    public HalfEdgeMesh(int id)
    {
        this.Id = id;
        this._vertices = [];
        this._halfEdges = [];
        this._faces = [];
        this._vertexNormalCache = new();
    }

    /// <summary>
    /// Presizes the lists from counts known before building; only FromMeshData calls it.
    /// </summary>
    private HalfEdgeMesh(
        int id,
        int initialVertexCapacity,
        int initialHalfEdgeCapacity,
        int initialFaceCapacity)
    {
        this.Id = id;
        this._vertices = new(initialVertexCapacity);
        this._halfEdges = new(initialHalfEdgeCapacity);
        this._faces = new(initialFaceCapacity);
        this._vertexNormalCache = new();
    }

    private HalfEdgeFace CreateFace()
    {
        HalfEdgeFace face = new(this._nextFaceId++);
        this._faces.Add(face);
        return face;
    }

    private HalfEdgeVertex CreateVertex(Vector3 position)
    {
        HalfEdgeVertex vertex = new(position, this._nextVertexId++);
        this._vertices.Add(vertex);
        return vertex;
    }

    /// <summary>
    /// Creates one half-edge per consecutive vertex pair, wrapping from the last vertex to the
    /// first, and closes them into a Next cycle. For [a, b, c] it makes a→b, b→c and c→a, with
    /// c→a's Next being a→b.
    /// </summary>
    private void CreateFaceFromVertices(IReadOnlyList<HalfEdgeVertex> vertices)
    {
        // Throws before creating the face, so a rejected call adds nothing to the lists.
        if (vertices.Count < 3)
        {
            throw new ArgumentException("Для создания грани требуется минимум 3 вершины");
        }

        HalfEdgeFace face = this.CreateFace();

        List<HalfEdge> edges = new();
        for (int i = 0; i < vertices.Count; i++)
        {
            HalfEdgeVertex source = vertices[i];
            HalfEdgeVertex target = vertices[(i + 1) % vertices.Count];
            HalfEdge edge = this.CreateHalfEdge(source, target);
            edge.AdjacentFace = face;
            edges.Add(edge);
        }

        for (int i = 0; i < edges.Count; i++)
        {
            edges[i].Next = edges[(i + 1) % edges.Count];
        }

        // The face anchors at its first edge, so CalculateNormal starts from that edge's target,
        // vertices[1].
        face.HalfEdge = edges[0];

        for (int i = 0; i < vertices.Count; i++)
        {
            HalfEdgeVertex vertex = vertices[i];
            // edges[i] starts at vertices[i]. A vertex keeps the first outgoing edge it is given,
            // and later faces sharing it do not replace it.
            vertex.OutgoingHalfEdge ??= edges[i];
        }

        // Must run after the Next links above are set, because CalculateNormal walks them.
        face.Normal = face.CalculateNormal();
    }

    private HalfEdge CreateHalfEdge(HalfEdgeVertex source, HalfEdgeVertex target)
    {
        HalfEdge halfEdge = new(source, target, this._nextHalfEdgeId++, this.Id);
        this._halfEdges.Add(halfEdge);
        return halfEdge;
    }

    /// <summary>
    /// Pairs opposite half-edges in one pass over creation order, using a map from directed
    /// (source, target) Ids to the last half-edge seen. If face 1 made 3→7 and face 2 later makes
    /// 7→3, the lookup of (3, 7) at 7→3 finds the first edge and links the two.
    /// </summary>
    private void TryLinkPairs()
    {
        Dictionary<(int, int), HalfEdge> edgeMap = [];
        int linkedPairsCount = 0;

        foreach (HalfEdge edge in this._halfEdges)
        {
            if (edge.Source == null || edge.Target == null)
            {
                continue;
            }

            (int, int) forwardKey = (edge.Source.Id, edge.Target.Id);
            (int, int) reverseKey = (edge.Target.Id, edge.Source.Id);

            if (edgeMap.TryGetValue(reverseKey, out HalfEdge potentialPair))
            {
                // An edge that is already paired is not paired again. Where three or more
                // half-edges share one vertex pair, only the first matching couple gets linked.
                if (potentialPair.Pair == null && edge.Pair == null)
                {
                    edge.Pair = potentialPair;
                    potentialPair.Pair = edge;
                    linkedPairsCount++;
                }
            }

            // A later edge with the same direction replaces the map entry, so a following reverse
            // edge matches the latest one.
            edgeMap[forwardKey] = edge;
        }
    }

    /// <summary>
    /// The face count uses integer division, and three half-edges are reserved per face as the list
    /// capacity.
    /// </summary>
    public static HalfEdgeMesh FromMeshData(IMeshData meshData)
    {
        int verticesCount = meshData.Vertices.Count;
        int facesCount = meshData.Indices.Count / 3;
        int edgesCount = facesCount * 3;

        HalfEdgeMesh mesh = new(meshData.MeshId, verticesCount, edgesCount, facesCount);

        foreach (Vector3 vertexPosition in meshData.Vertices)
        {
            mesh.CreateVertex(vertexPosition);
        }

        // Each index is a position in the vertex list. Vertices were created in input order, so
        // index n is the vertex with Id n; an index outside the list throws from the indexer.
        for (int i = 0; i < meshData.Indices.Count; i += 3)
        {
            HalfEdgeVertex v1 = mesh._vertices[meshData.Indices[i]];
            HalfEdgeVertex v2 = mesh._vertices[meshData.Indices[i + 1]];
            HalfEdgeVertex v3 = mesh._vertices[meshData.Indices[i + 2]];

            mesh.CreateFaceFromVertices([v1, v2, v3]);
        }

        // Pairing runs last because it needs every half-edge. Edges that find no reversed twin
        // keep Pair null, which the queries treat as boundary.
        mesh.TryLinkPairs();

        return mesh;
    }

    /// <summary>
    /// Получает все исходящие полуребра для вершины
    /// </summary>
    public IEnumerable<HalfEdge> GetVertexOutgoingHalfEdges(HalfEdgeVertex vertex)
    {
        HalfEdge firstEdge = vertex.OutgoingHalfEdge;

        if (firstEdge == null)
        {
            yield break;
        }

        HalfEdge currentEdge = firstEdge;
        HashSet<HalfEdge> visitedEdges = [];
        int edgeCount = 0;
        do
        {
            if (!visitedEdges.Add(currentEdge))
            {
                yield break;
            }

            yield return currentEdge;

            HalfEdge nextEdge = currentEdge.Next?.Pair;

            if (nextEdge == null || nextEdge.Source != vertex)
            {
                nextEdge = this._halfEdges.FirstOrDefault(e =>
                    e.Source == vertex &&
                    !visitedEdges.Contains(e) &&
                    e != currentEdge);
            }
            if (nextEdge == null)
            {
                yield break;
            }

            currentEdge = nextEdge;
        }
        while (currentEdge != firstEdge);
    }

    /// <summary>
    /// Получает все полуребра грани
    /// </summary>
    public IEnumerable<HalfEdge> GetFaceHalfEdges(HalfEdgeFace face)
    {
        HalfEdge firstEdge = face.HalfEdge;
        HalfEdge currentEdge = firstEdge;

        if (firstEdge == null)
        {
            yield break;
        }

        int edgeCount = 0;
        do
        {
            yield return currentEdge;
            currentEdge = currentEdge.Next;
        }
        while (currentEdge != null && currentEdge != firstEdge);
    }

    /// <summary>
    /// Получает все грани, смежные с данной гранью
    /// </summary>
    public IEnumerable<HalfEdgeFace> GetAdjacentFaces(HalfEdgeFace face)
    {
        int adjacentCount = 0;

        foreach (HalfEdge edge in this.GetFaceHalfEdges(face))
        {
            if (edge.Pair?.AdjacentFace is { } adjacentFace)
            {
                yield return adjacentFace;
            }
        }
    }

    /// <summary>
    /// Finds the edge ending at the vertex and returns that vertex, then the next two targets in
    /// cycle order. For edges a→b, b→c and c→a with vertex c, index 1 gives n1 = a and n2 = b. All
    /// zeros signals a non-triangle face or a vertex not on it.
    /// </summary>
    private (Vector3 v, Vector3 n1, Vector3 n2) GetTriangleVertices(
        HalfEdgeFace face,
        HalfEdgeVertex vertex)
    {
        List<HalfEdge> edges = this.GetFaceHalfEdges(face).ToList();
        if (edges.Count != 3)
        {
            return (Vector3.Zero, Vector3.Zero, Vector3.Zero);
        }

        int vertexIndex = -1;
        for (int i = 0; i < edges.Count; i++)
        {
            if (edges[i].Target == vertex)
            {
                vertexIndex = i;
                break;
            }
        }

        if (vertexIndex == -1)
        {
            return (Vector3.Zero, Vector3.Zero, Vector3.Zero);
        }

        Vector3 v = edges[vertexIndex].Target.Position;
        Vector3 n1 = edges[(vertexIndex + 1) % 3].Target.Position;
        Vector3 n2 = edges[(vertexIndex + 2) % 3].Target.Position;

        return (v, n1, n2);
    }

    /// <summary>
    /// The static lambda receives the vertex and mesh through the state tuple, so it captures
    /// nothing. Under contention ConcurrentDictionary may run the factory more than once but keeps
    /// one result.
    /// </summary>
    internal Vector3 CalculateVertexNormal(HalfEdgeVertex vertex)
    {
        return this._vertexNormalCache.GetOrAdd(vertex.Id,
            static (_, context) =>
            {
                (HalfEdgeVertex vertex, HalfEdgeMesh mesh) = context;

                List<HalfEdge> outgoingEdges = mesh.GetVertexOutgoingHalfEdges(vertex).ToList();
                // No outgoing edges gives zero. A single edge returns its face normal directly,
                // skipping the area test.
                if (outgoingEdges.Count == 0)
                {
                    return Vector3.Zero;
                }

                if (outgoingEdges.Count == 1)
                {
                    HalfEdgeFace face = outgoingEdges[0].AdjacentFace;
                    return face?.Normal ?? Vector3.Zero;
                }

                List<Vector3> uniqueNormals = [];
                List<float> triangleAreas = [];

                foreach (HalfEdge edge in outgoingEdges)
                {
                    HalfEdgeFace face = edge.AdjacentFace;
                    if (face == null)
                    {
                        continue;
                    }

                    (Vector3 v, Vector3 n1, Vector3 n2) = mesh.GetTriangleVertices(face, vertex);
                    // Skips the all-zero result GetTriangleVertices uses to signal a non-triangle
                    // face or a vertex it can't find.
                    if (v == Vector3.Zero && n1 == Vector3.Zero && n2 == Vector3.Zero)
                    {
                        continue;
                    }

                    Vector3 edge1 = n1 - v;
                    Vector3 edge2 = n2 - v;

                    // The area is half the cross product's length; a right triangle with unit legs
                    // gives 0.5. Triangles below 1e-6 are left out.
                    float area = Vector3.Cross(edge1, edge2).Length() * 0.5f;
                    if (area < 1e-6f)
                    {
                        continue;
                    }

                    bool foundSimilar = false;
                    for (int i = 0; i < uniqueNormals.Count; i++)
                    {
                        // 0.7071 is about cos 45°, so a face joins the first group whose initial
                        // normal is within roughly 45 degrees of its own. Groups compare with that
                        // first normal, not with a running average.
                        if (Vector3.Dot(face.Normal, uniqueNormals[i]) > 0.7071f)
                        {
                            triangleAreas[i] += area;
                            foundSimilar = true;
                            break;
                        }
                    }

                    if (!foundSimilar)
                    {
                        uniqueNormals.Add(face.Normal);
                        triangleAreas.Add(area);
                    }
                }

                if (uniqueNormals.Count == 0)
                {
                    return Vector3.Zero;
                }

                if (uniqueNormals.Count > 1)
                {
                    // Groups are weighted equally here; the summed areas are not used. Two
                    // opposite normals sum to zero, so the first group's normal is used then.
                    Vector3 avgNormal = Vector3.Zero;
                    for (int i = 0; i < uniqueNormals.Count; i++)
                    {
                        avgNormal += Vector3.Normalize(uniqueNormals[i]);
                    }

                    if (avgNormal.Length() < float.Epsilon)
                    {
                        return uniqueNormals[0];
                    }

                    avgNormal = Vector3.Normalize(avgNormal);
                    return avgNormal;
                }

                // Если только одна нормаль, возвращаем ее без дополнительного усреднения
                return uniqueNormals[0];
            }, (vertex, this));
    }

    /// <summary>
    /// Weights X, Y and Z apply to the targets of the face's three edges in walk order. For a face
    /// built from [a, b, c] these are b, c and a, so X weights b. The weights are not normalised,
    /// but the result is, so scaling all three leaves it unchanged.
    /// </summary>
    public Vector3 InterpolateNormal(HalfEdgeFace face, Vector3 barycentricCoords)
    {
        // Получаем три вершины грани
        List<HalfEdge> edges = GetFaceHalfEdges(face).ToList();
        if (edges.Count != 3)
        {
            return face.Normal; // Если не треугольная грань, используем нормаль грани
        }

        // Получаем нормали в вершинах
        Vector3 n0 = Vector3.Zero;
        Vector3 n1 = Vector3.Zero;
        Vector3 n2 = Vector3.Zero;

        if (n0 == Vector3.Zero || n1 == Vector3.Zero || n2 == Vector3.Zero)
        {
            // Vertex normals come from the per-vertex cache, so a face asking again reuses earlier
            // results.
            n0 = this.CalculateVertexNormal(edges[0].Target);
            n1 = this.CalculateVertexNormal(edges[1].Target);
            n2 = this.CalculateVertexNormal(edges[2].Target);
        }

        // Проверяем, что нормали имеют правильное направление
        if (Vector3.Dot(n0, face.Normal) < 0)
        {
            n0 = -n0;
        }

        if (Vector3.Dot(n1, face.Normal) < 0)
        {
            n1 = -n1;
        }

        if (Vector3.Dot(n2, face.Normal) < 0)
        {
            n2 = -n2;
        }

        // Интерполируем с помощью барицентрических координат
        Vector3 interpolatedNormal =
            n0 * barycentricCoords.X +
            n1 * barycentricCoords.Y +
            n2 * barycentricCoords.Z;

        // Проверяем результат на вырожденность
        if (interpolatedNormal.Length() < float.Epsilon)
        {
            return face.Normal;
        }

        interpolatedNormal = Vector3.Normalize(interpolatedNormal);

        return interpolatedNormal;
    }

    // Проверка видимости грани относительно точки наблюдения
    public bool IsFacingViewer(HalfEdgeFace face, Vector3 viewDirection)
    {
        return Vector3.Dot(face.Normal, viewDirection) > 0;
    }

    // Проверка, является ли ребро частью силуэта
    public static bool IsSilhouetteEdge(
        HalfEdge edge,
        Vector3 viewDirection)
    {
        // Treating unpaired edges as silhouettes keeps open mesh borders in every outline.
        if (edge.Pair == null || edge.AdjacentFace == null || edge.Pair.AdjacentFace == null)
        {
            return true; // граничное ребро
        }

        float dot1 = Vector3.Dot(edge.AdjacentFace.Normal, viewDirection);
        float dot2 = Vector3.Dot(edge.Pair.AdjacentFace.Normal, viewDirection);

        // Смена видимости между сторонами
        return
            (dot1 > 0 && dot2 <= 0) ||
            (dot1 <= 0 && dot2 > 0);
    }

    /// <summary>
    /// Keeps one half-edge per undirected edge, the first in creation order, by checking Key
    /// against a pooled set held until the method exits. An edge counts if it is a silhouette, or a
    /// hard edge with at least one side facing the viewer. Cancellation is checked once per
    /// half-edge.
    /// </summary>
    public ConstantList<HalfEdge> GetSignificantEdges(
        Vector3 viewDirection,
        CancellationToken cancellationToken = default)
    {
        using PooledObjectHandler<HashSet<(int, int)>> handler = HashSetPool<(int, int)>.Instance.GetHandler(out HashSet<(int,int)> processedEdges);

        int edgeCount = 0;
        ConstantList<HalfEdge>.Builder resultBuilder = ConstantList.CreateBuilder<HalfEdge>();

        foreach (HalfEdge edge in this._halfEdges)
        {
            cancellationToken.ThrowIfCancellationRequested();

            (int, int) edgeKey = edge.Key;
            if (!processedEdges.Add(edgeKey))
            {
                continue;
            }

            bool isSignificant = false;

            // Проверяем силуэтное ребро
            if (IsSilhouetteEdge(edge, viewDirection))
            {
                isSignificant = true;
            }
            // Проверяем жесткое и видимое ребро
            else if (this.IsHardEdge(edge))
            {
                bool faceIsFacing = this.IsFacingViewer(edge.AdjacentFace, viewDirection);
                bool pairFaceIsFacing = edge.Pair != null && this.IsFacingViewer(edge.Pair.AdjacentFace, viewDirection);
                isSignificant = faceIsFacing || pairFaceIsFacing;
            }

            if (isSignificant)
            {
                edgeCount++;
                resultBuilder.Add(edge);
            }
        }

        return resultBuilder.MoveToConstant();
    }

    /// <summary>
    /// Uses the same Key-based deduplication as GetSignificantEdges but applies only the silhouette
    /// test. It does not observe cancellation.
    /// </summary>
    internal ConstantList<HalfEdge> GetSilhouetteEdges(
        Vector3 viewDirection)
    {
        using PooledObjectHandler<HashSet<(int, int)>> handler = HashSetPool<(int, int)>.Instance.GetHandler(out HashSet<(int, int)> processedEdges);

        int edgeCount = 0;
        ConstantList<HalfEdge>.Builder resultBuilder = ConstantList.CreateBuilder<HalfEdge>();

        foreach (HalfEdge edge in this._halfEdges)
        {
            if (edge.Source == null || edge.Target == null)
            {
                continue;
            }

            (int, int) edgeKey = edge.Key;
            if (!processedEdges.Add(edgeKey))
            {
                continue;
            }

            bool isSignificant = false;

            // Проверяем силуэтное ребро
            if (IsSilhouetteEdge(edge, viewDirection))
            {
                isSignificant = true;
            }

            if (isSignificant)
            {
                edgeCount++;
                resultBuilder.Add(edge);
            }
        }

        return resultBuilder.MoveToConstant();
    }

    //  Проверка, является ли ребро "жестким" (имеющим острый угол)
    public bool IsHardEdge(HalfEdge edge)
    {
        // Unpaired edges count as hard, just as IsSilhouetteEdge counts them as silhouettes.
        if (edge.Pair == null || edge.AdjacentFace == null || edge.Pair.AdjacentFace == null)
        {
            return true; // граничное ребро считаем жестким
        }

        // Вычисляем угол между нормалями соседних граней
        float dot = Vector3.Dot(edge.AdjacentFace.Normal, edge.Pair.AdjacentFace.Normal);

        // Если угол между нормалями больше 30 градусов, ребро считается жестким
        return dot < 0.866f;
    }

    /// <summary>
    /// Получает все жесткие ребра в меше
    /// </summary>
    public IEnumerable<HalfEdge> GetHardEdges()
    {
        int hardEdgeCount = 0;
        foreach (HalfEdge edge in this.Travers())
        {
            if (this.IsHardEdge(edge))
            {
                yield return edge;
            }
        }
    }

    // Получение всех жестких и видимых ребер
    public IEnumerable<HalfEdge> GetVisibleHardEdges(Vector3 viewDirection)
    {
        int visibleHardEdgeCount = 0;
        foreach (HalfEdge edge in this.GetHardEdges())
        {
            bool faceIsFacing = this.IsFacingViewer(edge.AdjacentFace, viewDirection);
            bool pairFaceIsFacing = edge.Pair != null && this.IsFacingViewer(edge.Pair.AdjacentFace, viewDirection);

            if (faceIsFacing || pairFaceIsFacing)
            {
                yield return edge;
            }
        }
    }

    /// <summary>
    /// Yields the first half-edge for each unordered vertex-Id pair, in creation order. The key
    /// matches HalfEdge.Key, computed inline, and each enumeration starts with a fresh set.
    /// </summary>
    private IEnumerable<HalfEdge> Travers()
    {
        HashSet<(int, int)> processedEdges = [];

        foreach (HalfEdge edge in this._halfEdges)
        {
            if (edge.Source == null || edge.Target == null)
            {
                continue;
            }

            // Вычисляем уникальный ключ для ребра
            int minId = Math.Min(edge.Source.Id, edge.Target.Id);
            int maxId = Math.Max(edge.Source.Id, edge.Target.Id);
            (int, int) edgeKey = (minId, maxId);

            if (!processedEdges.Add(edgeKey))
            {
                continue;
            }

            yield return edge;
        }
    }
}
