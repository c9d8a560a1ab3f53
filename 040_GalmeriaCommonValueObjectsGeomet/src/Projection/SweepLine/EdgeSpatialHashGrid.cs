/*
 * Buckets vertical and horizontal projected edges into a grid of square cells, so vertical edges
 * in an X range can be found without scanning every edge. AddEdge first widens the tracked bounds.
 * EnsureGridInitialized then rebuilds the pooled cell array whenever the bounds outgrow it and
 * re-inserts every remembered edge. Only after that is the new edge written into each cell it
 * spans. Cells are addressed relative to the lowest cell of the bounds, and Clear gives the cell
 * lists and the array back to their pools.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

/// <summary>
///     Пространственная хеш-сетка для эффективного поиска рёбер
/// </summary>
internal sealed class EdgeSpatialHashGrid
{
    /// <summary>
    /// World units per cell side; GetCellCoord divides by it and floors the result.
    /// </summary>
    private readonly float _cellSize;
    /// <summary>
    /// Tolerance that widens the X range of vertical-edge queries on both sides.
    /// </summary>
    private readonly float _epsilon;
    private readonly SimpleObjectPool<List<ProjectedEdge>> _listPool;

    // Используем одномерный массив для хранения ячеек
    private List<ProjectedEdge>[] _grid;
    /// <summary>
    /// Absolute cell coordinates of the grid's lowest cell; subtracting them turns an absolute cell
    /// into a zero-based column and row.
    /// </summary>
    private Vector2Int _gridSize;
    private int _gridWidth;
    private int _gridHeight;
    /// <summary>
    /// Every edge placed in the grid, kept so a rebuild can insert them all again.
    /// </summary>
    private readonly List<ProjectedEdge> _edges = new();
    private Vector2 _min;
    private Vector2 _max;
    private bool _boundsInitialized;

    public EdgeSpatialHashGrid(float cellSize, float epsilon, int initialListCapacity = 16)
    {
        _cellSize = cellSize;
        _epsilon = epsilon;
        _listPool = new SimpleObjectPool<List<ProjectedEdge>>(() => new List<ProjectedEdge>(initialListCapacity),
            list => list.Clear());

        _boundsInitialized = false;
    }

    public void Clear()
    {
        if (_grid != null)
        {
            // Возвращаем все списки в пул перед очисткой
            for (var i = 0; i < _grid.Length; i++)
            {
                var list = _grid[i];
                if (list != null)
                {
                    _listPool.Return(list);
                    // Slots are nulled before the array goes back to the shared pool, which can
                    // later hand out the same array without clearing it.
                    _grid[i] = null!;
                }
            }

            // Возвращаем массив в пул после очистки
            if (_grid != null)
                ArrayPool<List<ProjectedEdge>>.Shared.Return(_grid);
            _grid = null!;
        }

        _edges.Clear();
        _boundsInitialized = false;
    }


    public void AddEdge(ProjectedEdge edge)
    {
        // Bounds widen with both endpoints of every edge, even an edge that is neither vertical
        // nor horizontal and so is never stored.
        UpdateBounds(edge.Start);
        UpdateBounds(edge.End);

        var (cellMin, cellMax) = GetCellRange(edge);

        // Убедимся, что сетка инициализирована ДО добавления ребра
        EnsureGridInitialized();

        // A vertical edge occupies one column across every row from its lower to its upper
        // endpoint, and a horizontal edge occupies one row across its column span. The cell range
        // is absolute, so the origin is subtracted here.
        if (edge.IsVertical)
        {
            var x = GetCellCoord(edge.Start.X) - _gridSize.X;
            for (var y = cellMin.Y - _gridSize.Y; y <= cellMax.Y - _gridSize.Y; y++)
                AddEdgeToCell(edge, x, y);
        }
        else if (edge.IsHorizontal)
        {
            var y = GetCellCoord(edge.Start.Y) - _gridSize.Y;
            for (var x = cellMin.X - _gridSize.X; x <= cellMax.X - _gridSize.X; x++)
                AddEdgeToCell(edge, x, y);
        }

        if (edge.IsVertical || edge.IsHorizontal)
            _edges.Add(edge);
    }

    public List<ProjectedEdge> GetVerticalEdgesInRange(float minX, float maxX)
    {
        var result = new List<ProjectedEdge>();

        // Проверяем, что сетка инициализирована
        if (_grid == null || !_boundsInitialized)
            return result;

        // Query columns come from the epsilon-widened range; columns outside the grid are skipped,
        // and every row of each remaining column is scanned.
        var minXCell = GetCellCoord(minX - _epsilon) - _gridSize.X;
        var maxXCell = GetCellCoord(maxX + _epsilon) - _gridSize.X;
        var maxValidXCell = GetCellCoord(_max.X) - _gridSize.X + 1;

        for (var xCell = minXCell; xCell <= maxXCell; xCell++)
        {
            // Проверяем выход за границы
            if (xCell < 0 || xCell >= maxValidXCell)
                continue;

            // Вычисляем индекс для массива
            for (var yCell = 0; yCell < _gridHeight; yCell++)
            {
                var index = yCell * _gridWidth + xCell;
                if (index >= _grid.Length)
                    continue;

                var list = _grid[index];
                if (list == null) continue;

                // A vertical edge sits in every row it spans, so it is taken only from the row
                // holding its lower endpoint, which puts each edge in the result once.
                foreach (var edge in list)
                    if (edge.IsVertical && edge.Start.X >= minX - _epsilon && edge.Start.X <= maxX + _epsilon
                        && GetCellCoord(Math.Min(edge.Start.Y, edge.End.Y)) - _gridSize.Y == yCell)
                        result.Add(edge);
            }
        }

        return result;
    }

    private void UpdateBounds(Vector2 point)
    {
        if (!_boundsInitialized)
        {
            _min = point;
            _max = point;
            _boundsInitialized = true;
        }
        else
        {
            if (point.X < _min.X)
                _min.X = point.X;

            if (point.Y < _min.Y)
                _min.Y = point.Y;

            if (point.X > _max.X)
                _max.X = point.X;

            if (point.Y > _max.Y)
                _max.Y = point.Y;
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private int GetCellCoord(float coord)
    {
        // Floor rather than truncation keeps negative coordinates in the right cell: with cell
        // size 2, -0.5 maps to -1 and 3.9 maps to 1.
        return (int)Math.Floor(coord / _cellSize);
    }

    private (Vector2Int cell_min, Vector2Int cell_max) GetCellRange(ProjectedEdge edge)
    {
        var minX = Math.Min(edge.Start.X, edge.End.X);
        var maxX = Math.Max(edge.Start.X, edge.End.X);
        var minY = Math.Min(edge.Start.Y, edge.End.Y);
        var maxY = Math.Max(edge.Start.Y, edge.End.Y);

        var start = new Vector2Int(GetCellCoord(minX), GetCellCoord(minY));
        var end = new Vector2Int(GetCellCoord(maxX), GetCellCoord(maxY));
        return (start, end);
    }

    /// <summary>
    /// The size is taken from the current bounds. When later points widen the bounds past the
    /// array, the grid is rebuilt and the stored edges are placed again.
    /// </summary>
    private void EnsureGridInitialized()
    {
        // Добавляем 1 для включения границ
        var minCellX = GetCellCoord(_min.X);
        var maxCellX = GetCellCoord(_max.X);
        var minCellY = GetCellCoord(_min.Y);
        var maxCellY = GetCellCoord(_max.Y);
        // The current array is kept while the lowest and highest bound cells both fall inside its
        // origin, width and height.
        if (_grid != null && minCellX >= _gridSize.X && minCellY >= _gridSize.Y &&
            maxCellX - _gridSize.X < _gridWidth && maxCellY - _gridSize.Y < _gridHeight)
            return;

        // Copied first because Clear empties _edges.
        var storedEdges = _edges.ToArray();
        if (_grid != null)
        {
            Clear();
            // Clear resets the flag, but _min and _max still hold the widened bounds; setting the
            // flag back lets re-added edges extend those bounds instead of starting them over.
            _boundsInitialized = true;
        }

        _gridSize = new Vector2Int(minCellX, minCellY);
        var width = maxCellX - minCellX + 1;
        var height = maxCellY - minCellY + 1;
        _gridWidth = width;
        _gridHeight = height;
        // Example: cell size 1 and bounds from (-2,0) to (3,4) give origin (-2,0), width 6, height
        // 5 and 30 cells.
        var gridSize = width * height;
        
        _grid = ArrayPool<List<ProjectedEdge>>.Shared.Rent(gridSize);

        // Each re-added edge calls this method again, which now returns early because the new
        // array already covers the bounds.
        foreach (var storedEdge in storedEdges)
            AddEdge(storedEdge);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void AddEdgeToCell(ProjectedEdge edge, int x, int y)
    {
        if (_grid == null)
            return;

        // This row width is the width used when the array was sized.
        var maxCellX = _gridWidth;
        var index = y * maxCellX + x;
        if (index < 0 || index >= _grid.Length)
            return;

        // Taking the slot by reference lets an empty cell receive a pooled list in place.
        ref var list = ref _grid[index];
        list ??= _listPool.Rent();
        list.Add(edge);
    }
}
