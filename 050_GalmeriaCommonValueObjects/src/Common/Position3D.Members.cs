using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Position3D
    {
        /// <summary>
        /// The Euclidean distance, as for <see cref="Position2D.DistanceTo"/>. Example: offsets 1, 2 and 2 give 3.
        /// </summary>
        [Pure]
        public Distance DistanceTo(in Position3D other)
        {
            Meter x = X - other.X;
            Meter y = Y - other.Y;
            Meter z = Z - other.Z;
            var distance = SquareMeter.Sqrt(x * x + y * y + z * z);
            return new Distance(in distance);
        }
    }
}
