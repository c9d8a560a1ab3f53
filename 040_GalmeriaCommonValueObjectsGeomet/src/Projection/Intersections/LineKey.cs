/*
 * Serves as a hash key with value equality: both Equals and the hash combine all three integer
 * fields, so two keys match only when every field is equal.
 */
namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

readonly struct LineKey : IEquatable<LineKey>
{
  readonly Int32 _dxQ;
  readonly Int32 _dyQ;
  readonly Int64 _offsetQ;

  public LineKey(Int32 dxQ, Int32 dyQ, Int64 offsetQ)
  {
    _dxQ = dxQ;
    _dyQ = dyQ;
    _offsetQ = offsetQ;
  }

  public Boolean Equals(LineKey other) { return _dxQ == other._dxQ && _dyQ == other._dyQ && _offsetQ == other._offsetQ; }

  public override Boolean Equals(Object? obj)
  {
    if(obj is LineKey other) return Equals(other);
    return false;
  }

  public override Int32 GetHashCode() { return HashCode.Combine(this._dxQ, this._dyQ, this._offsetQ); }
}
