// The equality and comparison half of Position2D.
namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Position2D
    {
        /// <summary>
        /// Both coordinates must be equal by their own Equals, and no tolerance is applied.
        /// </summary>
        public bool Equals(Position2D other) => X.Equals(other.X) && Y.Equals(other.Y);
        /// <summary>
        /// HashCode.Combine mixes the same X and Y that Equals compares.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(X, Y);
        public static bool operator ==(Position2D left, Position2D right) => left.Equals(right);
        public static bool operator !=(Position2D left, Position2D right) => !(left == right);
    }
}
