using System;
using System.Collections.Generic;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Common
{
    public sealed class PositionWithEpsilonComparer : IEqualityComparer<Position3D>
    {
        private const int Precision = 10000;

        public PositionWithEpsilonComparer()
        {
            // The hashing below assumes the meter epsilon is 1e-4. Construction throws if that no
            // longer holds.
            Guard.ThrowIf.Invariant.Failed(
                ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon).EqualsWithEpsilon(1e-4, 1e-10),
                "Default epsilon for meters was changed");
        }

        /// <inheritdoc />
        public bool Equals(Position3D first, Position3D second) =>
            first.Equals(second, Meter.Epsilon);

        /// <inheritdoc />
        public int GetHashCode(Position3D obj)
        {
            var x = Round(obj.X);
            var y = Round(obj.Y);
            var z = Round(obj.Z);

            return HashCode.Combine(x, y, z);
        }

        /// <summary>
        /// Scales to units of 1e-4 m, truncates through the long cast, then divides by ten and
        /// rounds up. For example, 0.12345 m becomes 1234, then 123.4, then 124.
        /// </summary>
        private static double Round(in Meter value) => Math.Ceiling((long)(ValueObjectsAccess.Meter.ValueInMeter(value) * Precision) / 10.0);
    }
}
