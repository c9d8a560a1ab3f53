/*
 * Groups three integers into a key with value equality and a matching hash, so equal keys collide
 * in hash-based collections.
 */
namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

using System;

internal readonly struct LineKey
(
	int dxQ,
	int dyQ,
	int offsetQ
) : IEquatable<LineKey>
{
	private readonly int _dxQ = dxQ;
	private readonly int _dyQ = dyQ;
	private readonly int _offsetQ = offsetQ;

	/// <summary>
	/// Keys are equal only when all three integers match.
	/// </summary>
	public bool Equals(LineKey other) => _dxQ == other._dxQ && _dyQ == other._dyQ && _offsetQ == other._offsetQ;
	public override bool Equals(object? obj) => obj is LineKey other && Equals(other);
	public override int GetHashCode() => HashCode.Combine(_dxQ, _dyQ, _offsetQ);
}
