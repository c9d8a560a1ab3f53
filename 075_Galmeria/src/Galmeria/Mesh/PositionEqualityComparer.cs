using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Mesh;

/// <summary>
/// Positions are equal when they round to the same point on a <see cref="Meter.Epsilon"/> grid.
/// </summary>
internal sealed class PositionEqualityComparer : IEqualityComparer<Position3D>
{
	private static readonly double Step = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);

	public Position3D Round(Position3D position) => new(Round(position.X), Round(position.Y), Round(position.Z));

	public bool Equals(Position3D first, Position3D second) => Round(first).Equals(Round(second));

	public int GetHashCode(Position3D position) => Round(position).GetHashCode();

	private static Meter Round(Meter value) =>
		ValueObjectsAccess.Meter.FromMeter(Math.Round(ValueObjectsAccess.Meter.ValueInMeter(value) / Step) * Step);
}
