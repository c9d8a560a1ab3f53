namespace Galmeria.Geometry.Axes;

public readonly partial struct TraceParameters
{
    /// <summary>
    /// Exact comparison of the members that <see cref="GetHashCode"/> combines.
    /// </summary>
    public bool Equals(TraceParameters other) =>
        _length.Equals(other._length)
        && Equals(XSize, other.XSize)
        && Equals(YSize, other.YSize)
        && Profile == other.Profile
        && Transformation.Equals(other.Transformation);
}
