/*
 * Pairs a value with its tolerance-widened box during the bulk build, exposing the box centers
 * used to choose the split axis and the median partition.
 */
namespace Galmeria.Common.ValueObjects.Geometry.BVH;

internal readonly struct BvhUntypedValue<T>
{
    internal readonly T Value;
    internal readonly UntypedBoundingBox BoundingBox;

    internal UntypedPosition Center
    {
        get => BoundingBox.Center();
    }

    /// <summary>
    /// Axes 0, 1 and 2 are X, Y and Z; any other axis throws.
    /// </summary>
    internal double CenterAt(int axis)
    {
        return axis switch
        {
            0 => (BoundingBox.Min.X + BoundingBox.Max.X) / 2,
            1 => (BoundingBox.Min.Y + BoundingBox.Max.Y) / 2,
            2 => (BoundingBox.Min.Z + BoundingBox.Max.Z) / 2,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    public BvhUntypedValue(T value, in UntypedBoundingBox boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        Value = value;
        BoundingBox = boundingBox;
    }
}
