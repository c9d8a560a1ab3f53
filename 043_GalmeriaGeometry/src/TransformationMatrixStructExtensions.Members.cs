using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry;

public static partial class TransformationMatrixStructExtensions
{
    private const double NormalEpsilon = 1e-5;

    /// <summary>
    /// The transformation turned so that its Z axis (the normal) runs along <paramref name="alignedNormal"/>; the
    /// turn is the smallest one, so a normal already in place leaves the transformation as it is.
    /// </summary>
    public static TransformationMatrixStruct GetNormalAlignedRotation(this TransformationMatrixStruct transformation, Vector3 alignedNormal)
    {
        var normal = transformation.ZAxis();
        var target = alignedNormal.Normalize();

        if (normal.IsCodirectional(target, NormalEpsilon))
        {
            return transformation;
        }

        var rotation = normal.IsParallel(target, NormalEpsilon)
            ? GetNormalReversingRotation(transformation.XAxis())
            : GetNormalRotation(normal, target);

        return rotation * transformation;
    }
}
