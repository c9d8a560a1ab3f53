/*
 * Converts SpaceVector to a Vector3 of raw meter values and gives the part of a vector along a
 * plane's normal.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Geometry;

public static partial class SpaceVectorExtensions
{
    /// <summary>
    /// The part perpendicular to a plane lies along its normal, so this delegates with the normal
    /// used as the projection axis.
    /// </summary>
    public static SpaceVector GetPerpendicularComponentOntoPlane(in this SpaceVector target, in Vector3 planeNormal)
        => target.GetProjectionComponentOntoAxis(planeNormal);

    public static Vector3 ToVector3(in this SpaceVector spaceVector) => new(
        ValueObjectsAccess.Meter.ValueInMeter(spaceVector.X),
        ValueObjectsAccess.Meter.ValueInMeter(spaceVector.Y),
        ValueObjectsAccess.Meter.ValueInMeter(spaceVector.Z));
}
