/*
 * Maps 3D points to objects through three nested sorted dictionaries keyed in turn by X, Y and Z.
 * All three levels share one double comparer, which decides when two coordinates count as the same
 * key. Add walks the X and Y levels, creating any that are missing, and stores the object at the Z
 * level. The indexer walks the same path without creating anything and yields null when a level
 * has no match. GetObjects flattens every level, and since nothing is ever removed, Count only
 * grows.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.Extensions;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public sealed class Point3DDictionary<T> where T : class
    {
        /// <summary>
        /// Uses a DoubleEpsilonComparer built with 1e-05 as the coordinate comparer.
        /// </summary>
        public Point3DDictionary() : this(new DoubleEpsilonComparer(1e-05))
        {
        }


        public Point3DDictionary(IComparer<double> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));
            _comparer = comparer;
            _xList = new SortedDictionary<double, SortedDictionary<double, SortedDictionary<double, T>>>(_comparer);
        }


        public T this[Point3D point]
        {
            get { return GetPointObject(point); }
        }


        /// <summary>
        /// Returns false and keeps the earlier object when the comparer already finds a matching Z
        /// under matching X and Y. Null objects are refused, so a null from the indexer can only
        /// mean that no entry was found.
        /// </summary>
        public bool Add(Point3D point, T obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            if (!_xList.TryGetValue(point.X, out SortedDictionary<double, SortedDictionary<double, T>> yList))
            {
                yList = new SortedDictionary<double, SortedDictionary<double, T>>(_comparer);
                _xList.Add(point.X, yList);
            }

            if (!yList.TryGetValue(point.Y, out SortedDictionary<double, T> zList))
            {
                zList = new SortedDictionary<double, T>(_comparer);
                yList.Add(point.Y, zList);
            }

            if (zList.ContainsKey(point.Z))
            {
                return false;
            }

            // Count is raised only after the duplicate check, so it equals the number of objects
            // stored.
            ++Count;
            zList.Add(point.Z, obj);
            return true;
        }


        private T GetPointObject(Point3D point)
        {
            if (!_xList.TryGetValue(point.X, out SortedDictionary<double, SortedDictionary<double, T>> yList))
            {
                return null;
            }

            if (!yList.TryGetValue(point.Y, out SortedDictionary<double, T> zList))
            {
                return null;
            }

            zList.TryGetValue(point.Z, out T obj);
            return obj;
        }


        public List<T> GetObjects()
        {
            // Results come out ordered by X, then Y, then Z, as the shared comparer sorts them.
            return _xList.SelectMany(yList => yList.Value)
                         .SelectMany(zList => zList.Value)
                         .Select(obj => obj.Value)
                         .ToList();
        }


        public int Count { get; private set; }


        private readonly SortedDictionary<double, SortedDictionary<double, SortedDictionary<double, T>>> _xList;
        private readonly IComparer<double> _comparer;
    }
}
