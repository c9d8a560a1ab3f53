using System.Collections.Generic;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common
{
    public sealed class PositionWithEpsilonComparer : IEqualityComparer<Position3D>
    {
        /// <inheritdoc />
        public bool Equals(Position3D first, Position3D second) =>
            first.Equals(second, Meter.Epsilon);

        /// <summary>
        /// The same for every position: points within epsilon are equal, and a chain of such points
        /// crosses any border that a hash made from the coordinates would draw between equal points.
        /// </summary>
        public int GetHashCode(Position3D obj) => 0;
    }
}
