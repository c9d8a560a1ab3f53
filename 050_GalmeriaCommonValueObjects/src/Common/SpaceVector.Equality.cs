// The equality and comparison half of SpaceVector.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct SpaceVector
    {
        /// <summary>
        /// Exact componentwise comparison: X, Y and Z must all match, with no tolerance.
        /// </summary>
        public bool Equals(SpaceVector other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        /// <summary>
        /// Hashes the same three components that Equals compares.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(X, Y, Z);
        public static bool operator ==(SpaceVector left, SpaceVector right) => left.Equals(right);
        public static bool operator !=(SpaceVector left, SpaceVector right) => !(left == right);
    }
}
