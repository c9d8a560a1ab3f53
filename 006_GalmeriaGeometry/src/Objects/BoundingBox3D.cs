/*
 * Axis-aligned box given by a Min and a Max corner. It can be built from explicit corners, from a
 * list of points, or as an inverted empty box, and it offers merging, containment, box-to-box
 * distance, a 2D projection and a ray hit test. Both checked constructors reject corners where any
 * Min coordinate exceeds Max, and both cache the corners as vectors that Center and
 * HasIntersectWithRay read. Instances never change, so AddBoundingBox returns a new box. Equality
 * and hashing compare both corners exactly, and a separate overload compares them within a
 * tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Galmeria.Extensions;
using Guard;
using Galmeria.ValueObjects.Common;

namespace Galmeria.Geometry.Objects
{
    /// <summary>
    /// Параллелепипед
    /// </summary>
    [PublicAPI]
    public sealed class BoundingBox3D : IEquatable<BoundingBox3D>
    {
        /// <summary>
        /// Creates an inverted box whose Max holds the lowest and Min the highest coordinate
        /// values, skipping the Min-not-above-Max check. When it is merged with a real box through
        /// AddBoundingBox, every per-axis Max and Min is taken from the real box.
        /// </summary>
        public BoundingBox3D()
        {
            Max = new Position3D(Coordinate.FromMm(double.MinValue), Coordinate.FromMm(double.MinValue), Coordinate.FromMm(double.MinValue));
            Min = new Position3D(Coordinate.FromMm(double.MaxValue), Coordinate.FromMm(double.MaxValue), Coordinate.FromMm(double.MaxValue));
        }

        /// <summary>
        /// Обрамляющий параллелепипед
        /// </summary>
        /// <param name="max">Верхний угол ограничивающего параллелепипеда</param>
        /// <param name="min">Нижний угол ограничивающего параллелепипеда</param>
        public BoundingBox3D(Position3D max, Position3D min)
        {
            // Equal Min and Max coordinates are allowed, so a flat or single-point box is valid.
            // Only a strictly larger Min coordinate on some axis throws.
            Guard.ThrowIf.Argument.IsNull(max, nameof(max));
            Guard.ThrowIf.Argument.IsNull(min, nameof(min));

            if (min.X > max.X || min.Y > max.Y || min.Z > max.Z)
            {
                throw new ArgumentException("Min greater then max");
            }
            
            Max = max;
            Min = min;

            // The vectors are computed once here because Center and HasIntersectWithRay use them
            // on every call.
            MaxVector = Max.ToVector();
            MinVector = Min.ToVector();
        }

        /// <summary>
        /// Обрамляющий параллелепипед для коллекции точек, без учета охватывающих точек.
        /// </summary>
        /// <param name="points">Коллекция точек</param>
        public BoundingBox3D(IReadOnlyList<Position3D> points)
        {
            // A null or empty list throws before CalculateMaxAndMin runs, because that method
            // needs a first point to seed its running extremes.
            Guard.ThrowIf.Argument.IsNullOrEmpty(points, nameof(points));

            // Example: points (1,5,0) and (3,2,4) give Max (3,5,4) and Min (1,2,0). Each axis is
            // reduced on its own, so a corner need not be one of the input points.
            var (max, min) = CalculateMaxAndMin(points);

            Max = max;
            Min = min;

            MaxVector = Max.ToVector();
            MinVector = Min.ToVector();
        }

        /// <summary>
        /// Нижний угол ограничивающего параллелепипеда
        /// </summary>
        public Position3D Min { get; }

        /// <summary>
        /// Верхний угол ограничивающего параллелепипеда
        /// </summary>
        public Position3D Max { get; }

        /// <summary>
        /// Вектор нижнего угла ограничивающего параллелепипеда
        /// </summary>
        public Vector3D MinVector { get; }

        /// <summary>
        /// Вектор верхнего угла ограничивающего параллелепипеда
        /// </summary>
        public Vector3D MaxVector { get; }

        /// <summary>
        /// Размер ограничивающего параллелепипеда X
        /// </summary>
        public Distance XSize => (Max.X - Min.X).Abs();

        /// <summary>
        /// Размер ограничивающего параллелепипеда Y
        /// </summary>
        public Distance YSize => (Max.Y - Min.Y).Abs();

        /// <summary>
        /// Размер ограничивающего параллелепипеда Z
        /// </summary>
        public Distance ZSize => (Max.Z - Min.Z).Abs();

        /// <summary>
        /// Расчитывает центр ограничивающего параллепепипеда
        /// </summary>
        public Position3D Center => ((MaxVector + MinVector) * 0.5).ToPosition();

        /// <summary>
        /// Возвращает новый ограничивающий параллелепипед, который содержит себя и аргумент
        /// </summary>
        /// <param name="boundingBox">2 параллелепипед</param>
        [Pure]
        public BoundingBox3D AddBoundingBox(BoundingBox3D boundingBox)
        {
            // Takes the larger Max and the smaller Min on each axis, so the result encloses both
            // boxes. For example, X ranges [0,2] and [1,5] merge to [0,5]. Neither operand is
            // changed.
            Guard.ThrowIf.Argument.IsNull(boundingBox, nameof(boundingBox));

            var newMax = new Position3D(
                x: ValueObjectsMath.Max(Max.X, boundingBox.Max.X), 
                y: ValueObjectsMath.Max(Max.Y, boundingBox.Max.Y),
                z: ValueObjectsMath.Max(Max.Z, boundingBox.Max.Z));
            
            var newMin = new Position3D(
                x: ValueObjectsMath.Min(Min.X, boundingBox.Min.X), 
                y: ValueObjectsMath.Min(Min.Y, boundingBox.Min.Y), 
                z: ValueObjectsMath.Min(Min.Z, boundingBox.Min.Z));

            // Passing the merged corners through the checked constructor also rebuilds the cached
            // vectors.
            return new BoundingBox3D(newMax, newMin);
        }

        private Tuple<Position3D, Position3D> CalculateMaxAndMin(IReadOnlyList<Position3D> points)
        {
            // The first point seeds all six running values. The loop below visits it again, which
            // leaves them unchanged.
            var point = points.First();

            var maxX = point.X;
            var minX = maxX;

            var maxY = point.Y;
            var minY = maxY;

            var maxZ = point.Z;
            var minZ = maxZ;
            
            foreach (var po in points)
            {
                // X
                maxX = ValueObjectsMath.Max(maxX, po.X);
                minX = ValueObjectsMath.Min(minX, po.X);
                //Y
                maxY = ValueObjectsMath.Max(maxY, po.Y);
                minY = ValueObjectsMath.Min(minY, po.Y);
                //Z
                maxZ = ValueObjectsMath.Max(maxZ, po.Z);
                minZ = ValueObjectsMath.Min(minZ, po.Z);
            }

            // Item1 is the Max corner and Item2 the Min corner, matching the deconstruction order
            // in the constructor.
            return new Tuple<Position3D, Position3D>(new Position3D(maxX, maxY, maxZ), new Position3D(minX, minY, minZ));
        }
        
        /// <summary>
        /// Lists the eight corners. The first four lie on the Min.Z face, going from Min along +Y,
        /// then +X, then -Y. The last four lie on the Max.Z face, going from Max along -Y, then -X,
        /// then +Y. Only X and Y offsets are needed because each face keeps its own Z.
        /// </summary>
        private Position3D[] CornerPoints()
        {
            var max = Max;
            var min = Min;
            
            var dx = Max.X - Min.X;
            var dy = Max.Y - Min.Y;
            
            return new []
            {
                min,
                new Position3D(min.X, min.Y + dy, min.Z),
                new Position3D(min.X + dx, min.Y + dy, min.Z),
                new Position3D(min.X + dx, min.Y, min.Z),
                max,
                new Position3D(max.X, max.Y - dy, max.Z),
                new Position3D(max.X - dx, max.Y - dy, max.Z),
                new Position3D(max.X - dx, max.Y, max.Z)
            };
        }

        /// <summary>
        /// Определяет, находится ли указанная точка внутри или на линии ограничивающей рамки
        /// </summary>
        /// <param name="point">Точка</param>
        public bool IsInside(Position3D point)
        {
            Guard.ThrowIf.Argument.IsNull(point, nameof(point));

            // Each axis is tested with InInterval against that axis's Max and Min, and all three
            // tests must pass.
            return point.X.InInterval(Max.X, Min.X) && point.Y.InInterval(Max.Y, Min.Y) && point.Z.InInterval(Max.Z, Min.Z);
        }

        /// <summary>
        /// Находит растояние до точки ближайшей к указанному обрамляющему параллелепипеду
        /// </summary>
        /// <param name="secondBoundingBox">Ограничивающий параллелепипед</param>
        public Distance DistanceTo(BoundingBox3D secondBoundingBox)
        {
            Guard.ThrowIf.Argument.IsNull(secondBoundingBox, nameof(secondBoundingBox));
            
            var dx = Coordinate.Zero;
            var dy = Coordinate.Zero;
            var dz = Coordinate.Zero;
            
            // On each axis the gap runs from one box's Max to the other's Min when they are
            // separated. It stays zero when the ranges overlap or touch, so the result is the gap
            // between the boxes, not between their centres.
            if (Max.X < secondBoundingBox.Min.X)
            {
                dx = secondBoundingBox.Min.X - Max.X;
            }
            else if (Min.X > secondBoundingBox.Max.X)
            {
                dx = Min.X - secondBoundingBox.Max.X;
            }
            
            if (Max.Y < secondBoundingBox.Min.Y)
            {
                dy = secondBoundingBox.Min.Y - Max.Y;
            }
            else if (Min.Y > secondBoundingBox.Max.Y)
            {
                dy = Min.Y - secondBoundingBox.Max.Y;
            }

            if (Max.Z < secondBoundingBox.Min.Z)
            {
                dz = secondBoundingBox.Min.Z - Max.Z;
            }
            else if (Min.Z > secondBoundingBox.Max.Z)
            {
                dz = Min.Z - secondBoundingBox.Max.Z;
            }
            
            // Example: X ranges [0,1] and [4,5] with overlapping Y and Z give dx = 3 and dy = dz =
            // 0, so the result is 3. Intersecting boxes give 0.
            var sqDistance = dx * dx + dy * dy + dz * dz;
            
            // The squared sum is an area-valued quantity. Its value in square metres is
            // square-rooted and returned as a distance in metres.
            return Distance.FromM(Math.Sqrt(sqDistance.GetValueInM2().Value));
        }

        /// <summary>
        /// Преобразует ограничивающий параллелепипед в ограничивающий прямоугольник.
        /// Z - игнорируется.
        /// </summary>
        public BoundingBox2D ToBoundingBox2D()
        {
            // Z is dropped; the Max corner is passed first and the Min corner second.
            return new BoundingBox2D(new Position2D(Max.X, Max.Y).ToPoint(), new Position2D(Min.X, Min.Y).ToPoint());
        }

        // с использованием множителя чтобы в расчеты использовались только мултипликации
        // Алгоритм для пересечений луча с прямо угольным ограничивающим параллелепипедом
        /// <summary>
        /// Проверяет если ли пересечения луча с прямо угольным ограничивающим параллелепипедом
        /// </summary>
        public bool HasIntersectWithRay(Vector3D origin, Vector3D direction)
        {
            // Slab test: along each axis, the ray parameters at which the ray crosses the two
            // bounding planes form an interval, and the ray hits only if the three intervals
            // overlap. A zero direction component makes the inverse infinite. That axis's interval
            // then spans everything when the origin lies between its planes, and collapses to an
            // infinite bound that the overlap checks reject when the origin lies outside.
            var inverseX = 1 / direction.X;

            // Example: origin (-1, 0.5, 0.5), direction (1, 0, 0), box [0,1] on every axis. X
            // gives (1, 2), Y and Z give (minus infinity, plus infinity), the merged interval is
            // (1, 2) and the exit 2 is non-negative, so the ray hits.
            var (entryX, exitX) = GetInterval(inverseX, MinVector.X, MaxVector.X, origin.X);

            var inverseY = 1 / direction.Y;

            var (entryY, exitY) = GetInterval(inverseY, MinVector.Y, MaxVector.Y, origin.Y);

            // Disjoint X and Y intervals mean no hit. Any comparison with NaN is false, so a NaN
            // bound never rejects here.
            if (entryX > exitY || entryY > exitX)
            {
                return false;
            }

            // NaN arises when an origin coordinate lies exactly on a bounding plane and that
            // direction component is zero (zero times infinity). Such a bound is replaced by the
            // other axis's value; otherwise entries combine by maximum and exits by minimum.
            entryX = double.IsNaN(entryX) ? entryY : double.IsNaN(entryY) ? entryX : Math.Max(entryX, entryY);
            exitX = double.IsNaN(exitX) ? exitY : double.IsNaN(exitY) ? exitX : Math.Min(exitX, exitY);

            var inverseZ = 1 / direction.Z;

            var (entryZ, exitZ) = GetInterval(inverseZ, MinVector.Z, MaxVector.Z, origin.Z);

            if (entryX > exitZ || entryZ > exitX)
            {
                return false;
            }

            // Only the exit is combined with Z, because the entry is not read after this point.
            exitX = double.IsNaN(exitX) ? exitZ : double.IsNaN(exitZ) ? exitX : Math.Min(exitX, exitZ);

            // A box lying wholly behind the origin has a negative combined exit; the result is the
            // PositiveOrZero check on that exit.
            return exitX.PositiveOrZero();
        }
        
        /// <summary>
        /// Returns (entry, exit) for one axis. maxCoordinate holds the parameter at the Min plane
        /// and minCoordinate the one at the Max plane. They are swapped when the inverse is
        /// negative, so for finite values the first is the smaller. A direction of negative zero
        /// gives a negative infinite inverse and also swaps.
        /// </summary>
        private Tuple<double, double> GetInterval(double inverseDirection, double minPointCoordinate, double maxVectorCoordinate, double originCoordinate)
        {
            var maxCoordinate = (minPointCoordinate - originCoordinate) * inverseDirection;
            var minCoordinate = (maxVectorCoordinate - originCoordinate) * inverseDirection;

            return inverseDirection >= 0 
                ? new Tuple<double, double>(maxCoordinate, minCoordinate) 
                : new Tuple<double, double>(minCoordinate, maxCoordinate);
        }

        /// <summary>
        /// Any object that is not a BoundingBox3D, including null, is unequal.
        /// </summary>
        [Pure]
        public override bool Equals(object obj)
        {
            return obj is BoundingBox3D pGeometry && Equals(pGeometry);
        }

        /// <summary>
        /// Compares both corners exactly through Position3D.Equals, and returns false for null.
        /// </summary>
        [Pure]
        public bool Equals(BoundingBox3D other)
        {
            return other != null && Max.Equals(other.Max) && Min.Equals(other.Min);
        }

        /// <summary>
        /// Unlike the exact overload, a null argument throws here. Each corner pair is tested with
        /// Position3D.Equals and the same epsilon.
        /// </summary>
        [Pure]
        public bool Equals(BoundingBox3D other, Distance epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));

            return Max.Equals(other.Max, epsilon) && Min.Equals(other.Min, epsilon);
        }

        [Pure]
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this is (Min hash * 397) ^ Max hash. Boxes
            // equal under the exact Equals hash alike; the epsilon overload gives no such
            // guarantee.
            return Min.GetHashCode() * 397 ^ Max.GetHashCode();
        }
    }
}
