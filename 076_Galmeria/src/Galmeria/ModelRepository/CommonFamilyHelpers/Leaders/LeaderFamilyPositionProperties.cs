/*
 * Leader position, extension line position, both in 2D, plus the leader position height in meters.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

public readonly record struct LeaderFamilyPositionProperties(Position2D LeaderPosition, Position2D ExtensionLinePosition, Galmeria.Common.InternationalSystemOfUnits.Meter LeaderPositionHeight);
