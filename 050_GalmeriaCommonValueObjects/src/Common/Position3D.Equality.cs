// The equality and comparison half of Position3D.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Position3D
    {
        /// <summary>
        /// All three coordinates must match by their own Equals, and there is no epsilon form here.
        /// </summary>
        public bool Equals(Position3D other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        /// <summary>
        /// Combines X, Y and Z, the same values that Equals compares.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(X, Y, Z);
        public static bool operator ==(Position3D left, Position3D right) => left.Equals(right);
        public static bool operator !=(Position3D left, Position3D right) => !(left == right);
    }
}
