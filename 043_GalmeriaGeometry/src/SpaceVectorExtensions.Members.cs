using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry;

public static partial class SpaceVectorExtensions
{
    /// <summary>
    /// The part of the vector along the axis (the axis need not be unit length).
    /// </summary>
    public static SpaceVector GetProjectionComponentOntoAxis(in this SpaceVector target, in Vector3 axis)
    {
        var unitAxis = axis.Normalize();
        return unitAxis * target.DotProduct(unitAxis);
    }
}
