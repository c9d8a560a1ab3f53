/*
 * Records distinct 3D points in nested sorted dictionaries keyed by X and then Y, with a sorted
 * set of Z values at the bottom. One shared comparer orders and matches the keys at every level.
 * Two points count as the same when the comparer matches all three coordinates, and the default
 * comparer is a DoubleEpsilonComparer built with 1e-05. Only insertion and Count are offered.
 */
using System.Collections.Generic;
using Galmeria.Extensions;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public sealed class Point3DHashSet
    {
        public Point3DHashSet() : this(new DoubleEpsilonComparer(1e-05))
        {
        }


        public Point3DHashSet(IComparer<double> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));
            _comparer = comparer;
            _xList = new SortedDictionary<double, SortedDictionary<double, SortedSet<double>>>(comparer);
        }


        /// <summary>
        /// Returns false without changing Count when the Z set already holds a matching value.
        /// Otherwise it builds any missing X or Y level and then adds the Z value.
        /// </summary>
        public bool Add(Point3D point)
        {
            if (!_xList.TryGetValue(point.X, out SortedDictionary<double, SortedSet<double>> yList))
            {
                yList = new SortedDictionary<double, SortedSet<double>>(_comparer);
                _xList.Add(point.X, yList);
            }

            if (!yList.TryGetValue(point.Y, out SortedSet<double> zSet))
            {
                zSet = new SortedSet<double>(_comparer);
                yList.Add(point.Y, zSet);
            }

            if (zSet.Contains(point.Z))
            {
                return false;
            }

            ++Count;
            zSet.Add(point.Z);
            return true;
        }


        public int Count { get; private set; }


        private readonly SortedDictionary<double, SortedDictionary<double, SortedSet<double>>> _xList;
        private readonly IComparer<double> _comparer;
    }
}
