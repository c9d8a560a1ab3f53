using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Galmeria.Extensions;
using Guard;

namespace Galmeria.Geometry.Objects
{
    /// <summary>
    /// Множество двухмерных точек
    /// </summary>
    [PublicAPI]
    public sealed class Point2DHashSet
    {
        /// <summary>
        /// Each X key maps to a set of Y values, both compared with the same comparer. A point
        /// matches when both axes compare equal per that comparer.
        /// </summary>
        private readonly SortedDictionary<double, SortedSet<double>> _xList;

        private readonly IComparer<double> _comparer;

        /// <summary>
        /// Множество двухмерных точек
        /// </summary>
        public Point2DHashSet()
            : this(new DoubleEpsilonComparer())
        {
        }

        /// <summary>
        /// Множество двухмерных точек
        /// </summary>
        /// <param name="comparer">Компаратор — используется для сравнения попадают ли в один квадрат представленный как точка на плоскости</param>
        public Point2DHashSet(IComparer<double> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));
            
            _comparer = comparer;
            _xList = new SortedDictionary<double, SortedSet<double>>(comparer);
        }

       /// <summary>
       /// Добалвяет точку в множество
       /// </summary>
       /// <returns>Добавлена ли точка в множество</returns>
        public bool Add(Point2D point)
        {
            if (!_xList.TryGetValue(point.X, out var yList))
            {
                yList = new SortedSet<double>(_comparer);
                _xList.Add(point.X, yList);
            }

            // A Y equal per the comparer counts as already present, so nothing is added and Count
            // is unchanged.
            if (yList.Contains(point.Y))
            {
                return false;
            }

            Count++;
            yList.Add(point.Y);
            return true;
        }

        /// <summary>
        /// Кол-во точек в множестве
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Возвращает коллекцию точек
        /// </summary>
        public List<Point2D> GetObjects()
        {
            var listObjects = new List<Point2D>();

            foreach (var item in _xList)
            {
                // Points are rebuilt from the stored keys. With a tolerance comparer these are the
                // first values added, not later near-duplicates. Order is by X, then Y.
                listObjects.AddRange(item.Value.Select(i => new Point2D(item.Key, i)));
            }

            return listObjects;
        }

        /// <summary>
        /// Содержит ли множество точку
        /// </summary>
        public bool Contains(Point2D point)
        {
            // Uses the same per-axis comparer, so a nearby point can be reported as contained.
            return _xList.TryGetValue(point.X, out var yList) && yList.Contains(point.Y);
        }
    }
}
