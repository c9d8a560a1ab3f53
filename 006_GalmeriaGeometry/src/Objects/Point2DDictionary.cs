/*
 * Maps 2D coordinate pairs to objects through nested sorted dictionaries: the outer one is keyed
 * by X and each inner one by Y. Both levels use the same comparer, so keys it treats as equal
 * share one entry. Add refuses duplicates and keeps Count in step. The indexer returns null when
 * either key is absent, and GetObjects flattens the entries in ascending X, then Y.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Galmeria.Extensions;
using Guard;

namespace Galmeria.Geometry.Objects
{
    /// <summary>
    /// Двухмнерный словарь
    /// </summary>
    [PublicAPI]
    public sealed class Point2DDictionary<T>
        where T : class
    {
        /// <summary>
        /// Each value holds the objects of one X key, keyed by Y.
        /// </summary>
        private readonly SortedDictionary<double, SortedDictionary<double, T>> _xList;

        private readonly IComparer<double> _comparer;
        
        /// <summary>
        /// Двухмерный словарь
        /// </summary>
        public Point2DDictionary()
            : this(new DoubleEpsilonComparer())
        {
        }

        /// <summary>
        /// Двухмерный словарь
        /// </summary>
        /// <param name="comparer">Компаратор — используется для сравнения попадают ли в один квадрат представленный как точка на плоскости</param>
        public Point2DDictionary(IComparer<double> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));

            _comparer = comparer;
            _xList = new SortedDictionary<double, SortedDictionary<double, T>>(_comparer);
        }

        /// <summary>
        /// Добалвяет объект
        /// </summary>
        /// <returns>Добавлен ли объект в коллекцию</returns>
        public bool Add(double x, double y, T obj)
        {
            // A row for a new X is created on first use, and no shown member removes rows.
            if (!_xList.TryGetValue(x, out var yList))
            {
                yList = new SortedDictionary<double, T>(_comparer);
                _xList.Add(x, yList);
            }

            // A Y already present under the comparer keeps its first object, and the call returns
            // false.
            if (yList.ContainsKey(y))
            {
                return false;
            }

            // Count tracks objects, not X rows. The ContainsKey check above means the Add below
            // cannot hit a duplicate.
            Count++;
            yList.Add(y, obj);

            return true;
        }

        public T this[double x, double y]
        {
            get => GetPointObject(x, y);
        }

        private T GetPointObject(double x, double y)
        {
            if (!_xList.TryGetValue(x, out var yList))
            {
                // A missing X or Y yields null because T is a reference type.
                return default;
            }

            yList.TryGetValue(y, out var obj);

            return obj;
        }

        public List<T> GetObjects()
        {
            // The result is a new list, ordered by ascending X and, within each X, by ascending Y.
            return _xList.SelectMany(yList => yList.Value, (yList, obj) => obj.Value).ToList();
        }

        /// <summary>
        /// Кол-во элементов в словаре
        /// </summary>
        public int Count { get; private set; }
    }
}
