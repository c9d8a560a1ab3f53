/*
 * Groups indexed 2D points into cells of a hash grid so a point near an earlier one can be looked
 * up by scanning one cell's list. AddPoint files points by cell key, FindPoint searches that cell,
 * and Clear returns the cell lists to a pool for the next fill.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine
{
    internal sealed class SpatialHashGrid
    {
        private readonly float _cellSize;
        private readonly Dictionary<long, List<(Vector2 Point, int Index)>> _grid = new Dictionary<long, List<(Vector2 Point, int Index)>>();
        private readonly float _epsilon;
        private readonly ObjectPool<List<(Vector2 Point, int Index)>> _listPool;
        private const int InitialListCapacity = 4;

        public SpatialHashGrid(float cellSize, float epsilon)
        {
            _cellSize = cellSize;
            _epsilon = epsilon;
            _listPool = new ObjectPool<List<(Vector2 Point, int Index)>>(
                () => new List<(Vector2 Point, int Index)>(InitialListCapacity),
                list => list.Clear());
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private long GetCellKey(Vector2 point)
        {
            // The cast truncates after the one-million shift, so with cell size 10 the point (5,
            // -3) lands in cell (100000, 99999).
            var xCell = (long)((point.X + 1000000) / _cellSize);
            var yCell = (long)((point.Y + 1000000) / _cellSize);
            // X fills the high 32 bits and y the low bits, then both are XORed with multiples of
            // 397, so two cells can share a key; FindPoint's distance test filters such shared
            // entries.
            return ((xCell << 32) | (yCell & 0xFFFFFFFF)) ^ (xCell * 397) ^ (yCell * 397);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int FindPoint(Vector2 point)
        {
            var key = GetCellKey(point);
            
            if (_grid.TryGetValue(key, out var points))
            {
                var epsilonSquared = _epsilon * _epsilon;
                
                // Only the query's own cell is scanned, so a stored point within epsilon across a
                // cell boundary yields -1; the first match in insertion order wins, and an epsilon
                // of zero never matches.
                foreach (var (existingPoint, index) in points)
                {
                    var dx = existingPoint.X - point.X;
                    var dy = existingPoint.Y - point.Y;
                    var distanceSquared = dx * dx + dy * dy;
                    
                    if (distanceSquared < epsilonSquared)
                        return index;
                }
            }
            
            return -1;
        }

        public void AddPoint(Vector2 point, int index)
        {
            var key = GetCellKey(point);
            if (!_grid.TryGetValue(key, out var list))
            {
                list = _listPool.Rent();
                _grid[key] = list;
            }
            // Points are appended with no duplicate check.
            list.Add((point, index));
        }

        public void Clear()
        {
            foreach (var list in _grid.Values)
            {
                // Lists go back uncleared; Rent clears them when reused.
                _listPool.Return(list);
            }
            _grid.Clear();
        }

        private sealed class ObjectPool<T>
        {
            private readonly ConcurrentBag<T> _pool = new ConcurrentBag<T>();
            private readonly Func<T> _createFunc;
            private readonly Action<T> _resetAction;

            public ObjectPool(Func<T> createFunc, Action<T> resetAction)
            {
                _createFunc = createFunc;
                _resetAction = resetAction;
            }

            public T Rent()
            {
                if (_pool.TryTake(out var item))
                {
                    _resetAction(item);
                    return item;
                }
                return _createFunc();
            }

            public void Return(T item)
            {
                _pool.Add(item);
            }
        }
    }
}
