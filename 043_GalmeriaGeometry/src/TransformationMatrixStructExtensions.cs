/*
 * Rotates a transformation so it aligns with a given normal while keeping its position.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry;

public static partial class TransformationMatrixStructExtensions
{
    public static TransformationMatrixStruct GetNormalAlignedTransformation(this TransformationMatrixStruct transformation, Vector3 alignedNormal)
    {
        var translation = transformation.Translation;
        // Translation is removed first so the rotation acts about the origin and does not move the
        // position. It is then restored unchanged.
        var rotatedTransformation = transformation.WithoutTranslation().GetNormalAlignedRotation(alignedNormal);
        return rotatedTransformation.WithTranslation(translation);
    }

    private static TransformationMatrixStruct GetNormalRotation(Vector3 originalNormal, Vector3 rotatedNormal)
    {
        // The rotation axis is perpendicular to both normals, and the angle between them is
        // measured about that same axis.
        var rotationAxis = originalNormal.CrossProduct(rotatedNormal).Normalize();
        var rotationAngle = originalNormal.AngleTo(rotatedNormal, rotationAxis);
        return TransformationMatrixStruct.Identity.RotateCoordinateSystem(rotationAxis, -rotationAngle);
    }

    /// <summary>
    /// A half-turn about an axis perpendicular to the normal flips the normal to its opposite. A
    /// half-turn about the normal itself would leave it unchanged.
    /// </summary>
    private static TransformationMatrixStruct GetNormalReversingRotation(Vector3 perpendicularToNormal)
    {
        return TransformationMatrixStruct.Identity.RotateCoordinateSystem(perpendicularToNormal, Angle.Pi);
    }
}
