namespace Galmeria.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// Structure which represents a value for BVH
/// </summary>
[PublicAPI]
public readonly struct BvhValue<T>
{
    /// <summary>
    /// Stored value.
    /// </summary>
    public readonly T Value;

    /// <summary>
    /// Bounding box of the stored value.
    /// </summary>
    public readonly BoundingBox3D BoundingBox;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="value"/> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="boundingBox"/> is not initialized.</exception>
    public BvhValue(T value, BoundingBox3D boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        // The argument passed is the condition that must hold: an IsNone box is rejected.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!boundingBox.IsNone());

        Value = value;
        BoundingBox = boundingBox;
    }

    /// <summary>
    /// Deconstructs this structure into its value and bounding box.
    /// </summary>
    public void Deconstruct(out T value, out BoundingBox3D boundingBox)
    {
        value = Value;
        boundingBox = BoundingBox;
    }
}
