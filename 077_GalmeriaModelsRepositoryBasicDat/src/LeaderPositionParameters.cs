/*
 * Holds a leader's two planar points and one shared height, and lifts each point into 3D at that
 * same height, so both 3D positions always share one height value.
 */
using Galmeria.Common.CodeConventions.Attributes;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

public readonly partial record struct LeaderPositionParameters(
    Position2D LeaderPosition,
    Position2D ExtensionLinePosition,
    Meter LeaderPositionHeight)
{
    [UseToStringDebug]
    public Position3D ExtensionLinePosition3D => ExtensionLinePosition.ToPosition3D(LeaderPositionHeight);

    [UseToStringDebug]
    public Position3D LeaderPosition3D => LeaderPosition.ToPosition3D(LeaderPositionHeight);
}
