/*
 * Describes an axis-aligned 3D box as a Min and Max corner plus an initialization flag; the
 * default value is the empty box None. Sizes, volume, union, intersection and containment each
 * handle None first: sizes give zero, union returns the other box, and the tests return false. The
 * static Create overloads, the Builder class and the stack-only ValueBuilder all go through
 * BuilderInternal. BuilderInternal tracks running per-axis extremes over the points it receives
 * and yields None when it is not valid. TransformBy feeds only Min and Max into a fresh builder
 * before transforming.
 */
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.Common.ValueObjects.Common;

[PublicAPI]
public readonly partial struct BoundingBox3D : IEquatable<BoundingBox3D>
{
    /// <summary>
    /// Never assigned, so it is default(BoundingBox3D) with _isInitialized false, which IsNone
    /// detects.
    /// </summary>
    public static readonly BoundingBox3D None;

    public readonly Position3D Min;
    public readonly Position3D Max;

    private readonly bool _isInitialized;

    public bool IsNone()
    {
        return _isInitialized is false;
    }

    /// <summary>
    /// Two None boxes are equal and None never equals a real box. Otherwise the corners are
    /// compared using the tolerance epsilon.
    /// </summary>
    public bool Equals(BoundingBox3D other, Meter epsilon)
    {
        if (IsNone() is false && other.IsNone() is false)
        {
            return Min.Equals(other.Min, epsilon) && Max.Equals(other.Max, epsilon);
        }

        return IsNone() == other.IsNone();
    }

    public bool Equals(BoundingBox3D other)
    {
        if (IsNone() is false && other.IsNone() is false)
        {
            return Min.Equals(other.Min) && Max.Equals(other.Max);
        }

        return IsNone() == other.IsNone();
    }

    public override bool Equals(object? obj)
    {
        if (obj is BoundingBox3D d)
        {
            return Equals(d);
        }

        return false;
    }

    public override int GetHashCode()
    {
        // None boxes all have default corners and so share one hash, matching Equals treating them
        // as equal.
        return (Min.GetHashCode() * 397) ^ Max.GetHashCode();
    }

    public static bool operator ==(BoundingBox3D left, BoundingBox3D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(BoundingBox3D left, BoundingBox3D right)
    {
        return !(left == right);
    }

    [Pure]
    public Distance XSize()
    {
        if (IsNone())
        {
            return Distance.Zero;
        }

        // Abs keeps the size non-negative even if Max.X lies below Min.X.
        Meter size = Meter.Abs(Max.X - Min.X);
        return new Distance(size);
    }

    [Pure]
    public Distance YSize()
    {
        if (IsNone())
        {
            return Distance.Zero;
        }

        Meter size = Meter.Abs(Max.Y - Min.Y);
        return new Distance(size);
    }

    [Pure]
    public Distance ZSize()
    {
        if (IsNone())
        {
            return Distance.Zero;
        }

        Meter size = Meter.Abs(Max.Z - Min.Z);
        return new Distance(size);
    }

    [Pure]
    public BoundingBox3D AddBoundingBox(in BoundingBox3D boundingBox)
    {
        // None is the identity of the union: it yields the other box unchanged.
        if (IsNone())
        {
            return boundingBox;
        }

        if (boundingBox.IsNone())
        {
            return this;
        }

        // Takes the larger max and the smaller min on each axis. For example, (0,0,0)-(1,1,1) and
        // (2,−1,0)-(3,0,1) give (0,−1,0)-(3,1,1).
        Position3D max = new(Meter.Max(Max.X, boundingBox.Max.X),
            Meter.Max(Max.Y, boundingBox.Max.Y),
            Meter.Max(Max.Z, boundingBox.Max.Z));

        Position3D min = new(Meter.Min(Min.X, boundingBox.Min.X),
            Meter.Min(Min.Y, boundingBox.Min.Y),
            Meter.Min(Min.Z, boundingBox.Min.Z));

        // Arguments go max first, then min, in the same order Build passes them.
        return new BoundingBox3D(max, min);
    }

    [Pure]
    public BoundingBox3D TransformBy(in TransformationMatrixStruct transformation)
    {
        if (IsNone())
        {
            return this;
        }

        // Only the Min and Max corners are added before the builder applies the transformation.
        BuilderInternal builder = new BuilderInternal();
        builder.AddPoint(Min);
        builder.AddPoint(Max);
        builder.TransformBy(in transformation);

        return builder.Build();
    }

    [Pure]
    public CubicMeter Volume()
    {
        // Product of the three sizes: Min (0,0,0) and Max (2,3,4) give 24 m³. None gives 0 because
        // each of its sizes is zero.
        return XSize().Meter * YSize().Meter * ZSize().Meter;
    }

    [Pure]
    public bool Intersects(in BoundingBox3D boundingBox)
    {
        if (IsNone() || boundingBox.IsNone())
        {
            return false;
        }

        bool result;

        // Overlap needs two AllComponentsGreaterOrEqual checks: this Max against the other Min,
        // and the other Max against this Min. If either check fails, the result is false.
        result = AllComponentsGreaterOrEqual(Max, boundingBox.Min);
        result = result && AllComponentsGreaterOrEqual(boundingBox.Max, Min);

        return result;
    }

    [Pure]
    public bool IsInside(in Position3D point)
    {
        if (IsNone())
        {
            return false;
        }

        bool isInside = AllComponentsGreaterOrEqual(point, Min);
        isInside = isInside && AllComponentsGreaterOrEqual(Max, point);

        return isInside;
    }

    [Pure]
    public bool IsInside(in BoundingBox3D boundingBox)
    {
        // Fails if either box is None, so even None is not inside None.
        if (boundingBox.IsNone() || IsNone())
        {
            return false;
        }

        bool isInside = AllComponentsGreaterOrEqual(boundingBox.Min, Min);

        isInside = isInside && AllComponentsGreaterOrEqual(Max, boundingBox.Max);

        return isInside;
    }

    [Pure]
    public static BoundingBox3D Create(IEnumerable<Position3D> points)
    {
        Guard.ThrowIf.Argument.IsNull(points);

        BuilderInternal builder = new BuilderInternal();
        builder.AddPoints(points);

        return builder.Build();
    }

    [Pure]
    public static BoundingBox3D Create(ConstantList<Position3D> points)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);

        BuilderInternal builder = new BuilderInternal();
        builder.AddPoints(points);

        return builder.Build();
    }

    [Pure]
    public static BoundingBox3D Create(Position3D point1, Position3D point2)
    {
        BuilderInternal builder = new BuilderInternal();
        builder.AddPoint(point1);
        builder.AddPoint(point2);

        return builder.Build();
    }

    [Pure]
    public static BoundingBox3D Create(Position3D point1, Position3D point2, Position3D point3, Position3D point4)
    {
        BuilderInternal builder = new BuilderInternal();
        builder.AddPoint(point1);
        builder.AddPoint(point2);
        builder.AddPoint(point3);
        builder.AddPoint(point4);

        return builder.Build();
    }

    /// <summary>
    /// Stack-only wrapper over BuilderInternal. Create it with new ValueBuilder() so the
    /// constructor sets the sentinels; default(ValueBuilder) leaves them at default Meter values.
    /// </summary>
    [PublicAPI]
    public ref struct ValueBuilder
    {
        /// <summary>
        /// Not readonly: BuilderInternal is a mutable struct, so calls must change this field in
        /// place rather than a copy.
        /// </summary>
        private BuilderInternal _innerBuilder;

        public ValueBuilder()
        {
            _innerBuilder = new BuilderInternal();
        }

        public void AddPoint(Position3D point)
        {
            _innerBuilder.AddPoint(point);
        }

        public void AddPoints(IEnumerable<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsNull(points);
            _innerBuilder.AddPoints(points);
        }

        public void AddPoints(ConstantList<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);
            _innerBuilder.AddPoints(points);
        }

        [Pure]
        public BoundingBox3D Build()
        {
            return _innerBuilder.Build();
        }

        [Pure]
        public bool IsValid()
        {
            return _innerBuilder.IsValid();
        }
    }

    private partial struct BuilderInternal
    {
        private Meter _maxX;
        private Meter _minX;
        private Meter _maxY;
        private Meter _minY;
        private Meter _maxZ;
        private Meter _minZ;

        public BuilderInternal()
        {
            // Sentinels make the first point overwrite both extremes. After adding x = 5, max and
            // min are both 5; adding x = −2 then leaves max 5 and min −2. With no points, the
            // fields keep these sentinel values.
            _maxX = Meter.MinValue;
            _minX = Meter.MaxValue;

            _maxY = Meter.MinValue;
            _minY = Meter.MaxValue;

            _maxZ = Meter.MinValue;
            _minZ = Meter.MaxValue;
        }

        public void AddPoint(Position3D point)
        {
            _maxX = Meter.Max(_maxX, point.X);
            _minX = Meter.Min(_minX, point.X);

            _maxY = Meter.Max(_maxY, point.Y);
            _minY = Meter.Min(_minY, point.Y);

            _maxZ = Meter.Max(_maxZ, point.Z);
            _minZ = Meter.Min(_minZ, point.Z);
        }

        public void AddPoints(IEnumerable<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsNull(points);

            // Lists are indexed directly, which avoids obtaining an IEnumerator<Position3D>; other
            // sequences fall back to foreach.
            if (points is IReadOnlyList<Position3D> readOnlyPoints)
            {
                for (int i = 0; i < readOnlyPoints.Count; i++)
                {
                    AddPoint(readOnlyPoints[i]);
                }

                return;
            }

            AddPointsAsEnumerable(points);
        }

        public void AddPoints(ConstantList<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);

            foreach (Position3D item in points)
            {
                AddPoint(item);
            }
        }

        private void AddPointsAsEnumerable(IEnumerable<Position3D> points)
        {
            foreach (Position3D item in points)
            {
                AddPoint(item);
            }
        }

        [Pure]
        public BoundingBox3D Build()
        {
            // Build returns None whenever IsValid reports false.
            if (IsValid())
            {
                Position3D max = new(_maxX, _maxY, _maxZ);
                Position3D min = new(_minX, _minY, _minZ);
                return new BoundingBox3D(max, min);
            }

            return BoundingBox3D.None;
        }
    }

    /// <summary>
    /// Heap-allocated counterpart of ValueBuilder that can be stored in fields; it delegates every
    /// call to BuilderInternal in the same way.
    /// </summary>
    [PublicAPI]
    public class Builder
    {
        private BuilderInternal _innerBuilder;

        public Builder()
        {
            _innerBuilder = new BuilderInternal();
        }

        private Builder(BuilderInternal innerBuilder)
        {
            _innerBuilder = innerBuilder;
        }

        public void AddPoint(Position3D point)
        {
            _innerBuilder.AddPoint(point);
        }

        public void AddPoints(IEnumerable<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsNull(points);
            _innerBuilder.AddPoints(points);
        }

        public void AddPoints(ConstantList<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);
            _innerBuilder.AddPoints(points);
        }

        [Pure]
        public BoundingBox3D Build()
        {
            return _innerBuilder.Build();
        }

        [Pure]
        public bool IsValid()
        {
            return _innerBuilder.IsValid();
        }
    }
}
