/*
 * Builds room meshes from a floor outline. The walls are two triangles per edge between the
 * outline and a copy raised by the room height. The floor is the triangulated outline, and the top
 * reuses the floor triangles with raised vertices. Private generic helpers take the position type,
 * mesh builder and translator as type parameters. This lets the same wall and lift code serve both
 * Length-based positions and raw DTO positions. The public DTO methods first check whether the
 * outline is closed, meaning the first point equals the last, and that it has enough points. Only
 * then do they delegate.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.CommonValueObjects;
using Galmeria.Geometry.Customization;
using Galmeria.GraphicPrimitives.DTO;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Room;

public static class RoomGeometry
{
    public static readonly Color DefaultColor = Color.FromSRgb(135, 170, 230, 50);

    public static RoomBody ToMesh(ClosedPolyline bottomPoints, Length height)
    {
        Guard.ThrowIf.Argument.IsNull(height);

        var roomMeshFacesByOne = new MeshBuilderFacesByOne();
        var position3DBottomToTopTranslator = new Position3DBottomToTopTranslator(height);
        // The true flag makes the wall generator drop the last point as a repeat of the first.
        // This path does not run the point-count check.
        GenerateWallsMesh(bottomPoints.Points.AsReadOnly().ToReadOnly(), ref roomMeshFacesByOne,
            in position3DBottomToTopTranslator, true);
        var wallsMesh = roomMeshFacesByOne.Build();

        var roomMeshFacesAtOnce = new MeshBuilderFacesAtOnce();
        PolygonTriangulation.Triangulate(bottomPoints.Points.AsReadOnly().ToReadOnly(), ref roomMeshFacesAtOnce);
        // The built Mesh is split into vertices and indices so they can be shared by the bottom
        // and top meshes.
        var (floorBottomVertices, floorBottomIndices) = roomMeshFacesAtOnce.Build();
        var bottomMesh = new Mesh.Mesh(floorBottomVertices, floorBottomIndices);

        // The top reuses the floor's index list unchanged, so its triangles pair with the raised
        // copies of the same vertices in the same order.
        var topMesh = new Mesh.Mesh(ToTopPoints(floorBottomVertices.ToReadOnly(), height).AsReadOnly(), floorBottomIndices);

        return new RoomBody(wallsMesh, topMesh, bottomMesh);
    }

    public static void GenerateFloorMesh<TMeshBuilder>(ReadOnlyList<Position3DDataTransferObject> bottomPoints,
        ref TMeshBuilder meshBuilder)
        where TMeshBuilder : IVerticesAggregator<Position3DDataTransferObject>, IFacesAggregatorAtOnce
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(bottomPoints.IsValid);
        Guard.ThrowIf.Argument.IsNull(meshBuilder);

        // Closure is judged by Equals on the first and last points, which decides how many points
        // are required and whether the last one is skipped.
        var isClosedContour = IsClosedContour(bottomPoints);
        ThrowIfInvalidPoints(bottomPoints, isClosedContour);

        PolygonTriangulation.Triangulate(bottomPoints, ref meshBuilder);
    }

    public static void GenerateWallsMesh<TMeshBuilder>(ReadOnlyList<Position3DDataTransferObject> bottomPoints,
        double height, ref TMeshBuilder meshBuilder)
        where TMeshBuilder : IVerticesAggregator<Position3DDataTransferObject>, IFacesAggregatorByOne
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(bottomPoints.IsValid);
        Guard.ThrowIf.Argument.IsNull(meshBuilder);

        var isClosedContour = IsClosedContour(bottomPoints);
        ThrowIfInvalidPoints(bottomPoints, isClosedContour);

        var position3DBottomToTopTranslator = new Position3DDtoBottomToTopTranslator(height);
        GenerateWallsMesh(bottomPoints, ref meshBuilder, in position3DBottomToTopTranslator, isClosedContour);
    }

    public static ConstantList<Position3D> ToTopPoints(ReadOnlyList<Position3D> bottomPoints, Length height)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(bottomPoints.IsValid);
        Guard.ThrowIf.Argument.IsNull(height);

        var position3DBottomToTopTranslator = new Position3DBottomToTopTranslator(height);
        return ToTopPoints(bottomPoints, in position3DBottomToTopTranslator);
    }

    /// <summary>
    /// Copies all points and appends the first one, so [A, B, C] becomes [A, B, C, A]. Fewer than
    /// three points give Empty and false.
    /// </summary>
    public static bool TryClosePolyline(ReadOnlyList<Position3D> points, out ClosedOrEmptyPolyline closed)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);

        if (points.Count < 3)
        {
            closed = ClosedOrEmptyPolyline.Empty;
            return false;
        }

        var builder = ConstantList.CreateBuilder<Position3D>(points.Count + 1);

        foreach (var point in points)
        {
            builder.Add(point);
        }

        builder.Add(builder[0]);

        closed = new ClosedPolyline(builder.MoveToConstant());

        return true;
    }

    private static ConstantList<TPosition> ToTopPoints<TPosition, TBottomToTopTranslator>(ReadOnlyList<TPosition> bottomPoints, in TBottomToTopTranslator bottomToTopTranslator)
        where TPosition : struct
        where TBottomToTopTranslator : IBottomToTopTranslator<TPosition>
    {
        // Produces the same number of points in the same order, each raised by the translator.
        var builder = ConstantList.CreateBuilder<TPosition>(bottomPoints.Count);

        foreach (var bottomPoint in bottomPoints)
        {
            var topPoint = bottomToTopTranslator.ToTop(in bottomPoint);
            builder.Add(topPoint);
        }

        return builder.MoveToConstant();
    }

    private static void GenerateWallsMesh<TPosition, TMeshBuilder, TBottomToTopTranslator>(ReadOnlyList<TPosition> bottomPoints, ref TMeshBuilder meshBuilder, in TBottomToTopTranslator bottomToTopTranslator, bool bottomPointsClosed)
        where TPosition : struct, IEquatable<TPosition>
        where TMeshBuilder : IVerticesAggregator<TPosition>, IFacesAggregatorByOne
        where TBottomToTopTranslator : IBottomToTopTranslator<TPosition>
    {
        // Count is the number of distinct outline points, and it equals the number of walls. A
        // closed four-point triangle outline gives count 3.
        var count = bottomPointsClosed ? bottomPoints.Count - 1 : bottomPoints.Count;
        // This is an index count, not a triangle count: 2 triangles times 3 indices per wall.
        var facesCount = 6 * count;

        meshBuilder.EnsureFacesCapacity(facesCount);

        // The vertex layout fixed by the loops below puts top points at 0..count-1 and bottom
        // points at count..2·count-1. With count 4, the first wall is (0,1,4) and (1,5,4).
        for (var i = 0; i < count - 1; i++)
        {
            meshBuilder.AddFace(i, i + 1, i + count);
            meshBuilder.AddFace(i + 1, i + 1 + count, i + count);
        }

        // This closing wall joins the last point back to the first. With count 4, it adds (3,0,7)
        // and (0,4,7).
        meshBuilder.AddFace(count - 1, 0, count - 1 + count);
        meshBuilder.AddFace(0, count, count - 1 + count);

        // Faces are added before vertices, but the indices already assume that tops are added
        // first and bottoms second, so the two loops must keep this order.
        meshBuilder.EnsureVerticesCapacity(count * 2);

        for (var i = 0; i < count; i++)
        {
            var bottom = bottomPoints[i];
            var top = bottomToTopTranslator.ToTop(in bottom);
            meshBuilder.AddVertex(in top);
        }

        for (var i = 0; i < count; i++)
        {
            var bottom = bottomPoints[i];
            meshBuilder.AddVertex(in bottom);
        }
    }

    private static bool IsClosedContour<TPosition>(ReadOnlyList<TPosition> bottomPoints) where TPosition : IEquatable<TPosition>
    {
        var first = bottomPoints[0];
        var last = bottomPoints[^1];

        return first.Equals(last);
    }

    private static void ThrowIfInvalidPoints<TPosition>(ReadOnlyList<TPosition> bottomPoints, bool closedContour)
    {
        // A closed outline repeats its first point, so it needs one more entry. A closed triangle
        // has 4 points, while an open triangle has 3.
        var expectedCount = closedContour ? 4 : 3;

        // ReSharper disable once InterpolatedStringExpressionIsNotIFormattable
        Guard.ThrowIf.Precondition.Failed(bottomPoints.Count >= expectedCount,
            $@"Not enough points in the room ({bottomPoints.Count}, but at least {expectedCount} expected for contour with closed={closedContour})");
    }
}
