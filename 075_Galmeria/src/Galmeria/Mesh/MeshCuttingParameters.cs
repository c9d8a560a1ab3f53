using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Mesh;

/// <summary>
/// A cut across the mesh at <see cref="Start"/> along <see cref="Direction"/> (measured from the
/// mesh origin); the part beyond it is moved on by <see cref="Length"/>, so the cut spans Start to
/// Start + Length.
/// </summary>
public sealed class MeshCuttingParameters
{
	public MeshCuttingParameters(Vector3 direction, Meter start, Distance length)
	{
		Direction = direction;
		Start = start;
		Length = length;
	}

	public Vector3 Direction { get; }

	public Meter Start { get; }

	public Distance Length { get; }

	/// <summary>
	/// A zero length or a zero direction moves nothing, so the mesh stays whole.
	/// </summary>
	public bool IsTrivial() => Length.Equals(Distance.Zero, Distance.Epsilon) || Direction.IsZero();
}
