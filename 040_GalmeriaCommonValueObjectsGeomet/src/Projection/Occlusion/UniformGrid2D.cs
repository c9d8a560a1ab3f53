/*
 * Buckets a scene's triangles into a uniform 2D grid over their X and Y coordinates, so a lookup
 * returns only the triangles whose bounding boxes cover that cell. Build makes three passes over
 * every mesh triangle: one finds the scene extent and triangle count, one counts triangles per
 * cell, and one fills each cell's SoATriangles, which was created with that count.
 * TraverseRayIntersectionsSoA then maps a ray origin to a cell and passes that cell's triangles to
 * a handler supplied by the caller; Build must run first.
 */
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

public sealed class UniformGrid2D
{
  /// <summary>
  /// Cell size is in scene units; halving it roughly quadruples the number of cells in the grid.
  /// </summary>
  public UniformGrid2D(float cellSize = 0.1f)
  {
    _cellSize = cellSize;
  }

  private SoATriangles Query(Vector2 point)
  {
    if (IsEmpty)
      return SoATriangles.Empty;

    // Floors the offset from the grid origin; with origin (0, 0) and size 0.1, point (0.25, 0.31)
    // lands in cell (2, 3), and points left of or below the origin give negative indices that the
    // range check rejects.
    var cellX = (Int32)MathF.Floor((point.X - _min.X) / _cellSize);
    var cellY = (Int32)MathF.Floor((point.Y - _min.Y) / _cellSize);

    if (cellX >= 0 && cellX < _gridWidth && cellY >= 0 && cellY < _gridHeight)
    {
      var trianglesInCell = _grid[cellX, cellY];

      return trianglesInCell;
    }

    return SoATriangles.Empty;
  }

  public void Build(Scene scene)
  {
    var sceneMin = new Vector2(Single.MaxValue, Single.MaxValue);
    var sceneMax = new Vector2(Single.MinValue, Single.MinValue);
    var allTrianglesCount = 0;
    ForeachTriangle(scene, (_, vertices, _) =>
                             {
                               sceneMin = Vector2.Min(sceneMin, new Vector2(MathF.Min(vertices.v1.X, MathF.Min(vertices.v2.X, vertices.v3.X)), MathF.Min(vertices.v1.Y, MathF.Min(vertices.v2.Y, vertices.v3.Y))));
                               sceneMax = Vector2.Max(sceneMax, new Vector2(MathF.Max(vertices.v1.X, MathF.Max(vertices.v2.X, vertices.v3.X)), MathF.Max(vertices.v1.Y, MathF.Max(vertices.v2.Y, vertices.v3.Y))));
                               allTrianglesCount++;
                             }, this);

    Console.WriteLine($"Total triangles for occlusion testing: {allTrianglesCount}");
    // An empty scene sets IsEmpty so Query returns Empty without touching the grid, which stays
    // unallocated.
    if (allTrianglesCount == 0)
    {
      IsEmpty = true;

      return;
    }

    _min = sceneMin;
    // The +1 covers a maximum that lies exactly on a cell boundary: extent 2.0 with size 0.5 gives
    // Ceiling(4) = 4, but the max point floors to index 4, so 5 columns are needed.
    _gridWidth = (Int32)MathF.Ceiling((sceneMax.X - sceneMin.X) / _cellSize) + 1;
    _gridHeight = (Int32)MathF.Ceiling((sceneMax.Y - sceneMin.Y) / _cellSize) + 1;

    // First pass: count triangles per cell
    var trianglesPerCell = new Int32[_gridWidth, _gridHeight];

    // The instance and the counts array are passed as the context argument, so this lambda
    // captures no locals.
    ForeachTriangle(scene, (_, vertices, ctx) => ctx.Item1.CountTriangleInCells(vertices.v1, vertices.v2, vertices.v3, ctx.Item2), (this, trianglesPerCell));

    // Second pass: allocate SoA lists with exact capacity
    _grid = new SoATriangles[_gridWidth, _gridHeight];

    for (var cellY = 0; cellY < _gridHeight; cellY++)
    {
      for (var cellX = 0; cellX < _gridWidth; cellX++)
      {
        var triangleCount = trianglesPerCell[cellX, cellY];
        // Cells with no triangles are left unallocated; AddTriangle never reaches them because it
        // walks the same cell ranges the counting pass used.
        if (triangleCount > 0)
          _grid[cellX, cellY] = new SoATriangles(triangleCount);
      }
    }

    // Third pass: fill SoA lists
    ForeachTriangle(scene, (_, vertices, ctx) => ctx.AddTriangle(vertices.v1, vertices.v2, vertices.v3), this);
  }

  /// <summary>
  /// Reads each mesh's index list in groups of three and passes the action the three vertex
  /// indices, their positions and the caller's context.
  /// </summary>
  private static void ForeachTriangle<TContext>(Scene scene, Action<(Int32 i, Int32 j, Int32 k), (Vector3 v1, Vector3 v2, Vector3 v3), TContext> action, TContext ctx)
  {
    foreach (var geom in scene.Meshes)
    {
      var geomIndices = geom.Indices;
      var geomVertices = geom.Vertices;
      // Integer division drops any trailing partial group, so 7 indices give 2 triangles.
      var triangleCounts = geomIndices.Count / 3;

      for (var i = 0; i < triangleCounts; i++)
      {
        var i0 = geomIndices[i * 3 + 0];
        var i1 = geomIndices[i * 3 + 1];
        var i2 = geomIndices[i * 3 + 2];

        var v1 = geomVertices[i0];
        var v2 = geomVertices[i1];
        var v3 = geomVertices[i2];

        action((i0, i1, i2), (v1, v2, v3), ctx);
      }
    }
  }

  private Boolean IsEmpty { get; set; }

  private void CountTriangleInCells(Vector3 v1, Vector3 v2, Vector3 v3, Int32[,] trianglesPerCell)
  {
    var (minCellX, minCellY, maxCellX, maxCellY) = DetermineCellBounds(v1, v2, v3);

    // Count triangle in each grid cell it touches
    for (var cellY = minCellY; cellY <= maxCellY; cellY++)
    for (var cellX = minCellX; cellX <= maxCellX; cellX++)
      trianglesPerCell[cellX, cellY]++;
  }

  /// <summary>
  /// Uses the triangle's XY bounding box and ignores Z, so a triangle is filed in every cell its
  /// box touches, even cells that the triangle itself does not cover; for example, X from 0.12 to
  /// 0.34 with origin 0 and size 0.1 spans cells 1 to 3.
  /// </summary>
  private (Int32 minCellX, Int32 minCellY, Int32 maxCellX, Int32 maxCellY) DetermineCellBounds(Vector3 v1, Vector3 v2, Vector3 v3)
  {
    var triMinX = MathF.Min(v1.X, MathF.Min(v2.X, v3.X));
    var triMinY = MathF.Min(v1.Y, MathF.Min(v2.Y, v3.Y));
    var triMaxX = MathF.Max(v1.X, MathF.Max(v2.X, v3.X));
    var triMaxY = MathF.Max(v1.Y, MathF.Max(v2.Y, v3.Y));

    // Convert to cell coordinates
    var minCellX = (Int32)MathF.Floor((triMinX - _min.X) / _cellSize);
    var minCellY = (Int32)MathF.Floor((triMinY - _min.Y) / _cellSize);
    var maxCellX = (Int32)MathF.Floor((triMaxX - _min.X) / _cellSize);
    var maxCellY = (Int32)MathF.Floor((triMaxY - _min.Y) / _cellSize);

    // Clamp to grid bounds
    minCellX = Math.Max(0, minCellX);
    minCellY = Math.Max(0, minCellY);
    maxCellX = Math.Min(_gridWidth - 1, maxCellX);
    maxCellY = Math.Min(_gridHeight - 1, maxCellY);
    return (minCellX, minCellY, maxCellX, maxCellY);
  }

  /// <summary>
  /// Must visit exactly the cells that CountTriangleInCells counted, so each cell receives as many
  /// triangles as its SoATriangles was created for.
  /// </summary>
  private void AddTriangle(Vector3 v1, Vector3 v2, Vector3 v3)
  {
    var (minCellX, minCellY, maxCellX, maxCellY) = DetermineCellBounds(v1, v2, v3);

    for (var cellY = minCellY; cellY <= maxCellY; cellY++)
    for (var cellX = minCellX; cellX <= maxCellX; cellX++)
      _grid[cellX, cellY].Add(in v1, in v2, in v3);
  }

  /// <summary>
  /// Only the cell under the origin's X and Y is consulted, so the handler sees just the triangles
  /// filed in that column; the handler's result is returned unchanged.
  /// </summary>
  public Boolean TraverseRayIntersectionsSoA<TContext>(Vector3 rayOrigin, Func<SoATriangles, TContext, Boolean> handler, TContext context)
  {
    var pointOfInterest = new Vector2(rayOrigin.X, rayOrigin.Y);
    var trianglesInCell = Query(pointOfInterest);

    // Handler processes SoA triangles directly - no extraction needed!
    return handler(trianglesInCell, context);
  }

  private readonly Single _cellSize;
  /// <summary>
  /// Stays null until Build runs on a scene with at least one triangle.
  /// </summary>
  private SoATriangles[,] _grid = null!;
  /// <summary>
  /// Grid origin: the scene's minimum X and Y, the corner that cell (0, 0) starts from.
  /// </summary>
  private Vector2 _min;
  private Int32 _gridWidth;
  private Int32 _gridHeight;
}
