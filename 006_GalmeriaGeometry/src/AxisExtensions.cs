namespace Galmeria.Geometry;

/// <summary>
/// Relies on Axis values being declared in X, Y, Z order starting at zero.
/// </summary>
[PublicAPI]
public static class AxisExtensions
{
    /// <summary>
    /// Convert axis to index (x -> 0, y -> 1, z -> 2)
    /// </summary>
    [PublicAPI]
    public static int AsIndex(this Axis self)
        => (int)self;
}
