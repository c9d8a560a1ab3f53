/*
 * Describes a plane by an origin and a normal; the one-argument constructor puts the origin at
 * Position3D.Zero.
 */
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public sealed partial class Plane3D
    {
        private readonly Meter _distance;

        public Plane3D(in Vector3 normal)
            : this(Position3D.Zero, normal)
        {
        }

        public Position3D Origin { get; }
        public Vector3 Normal { get; }
    }
}
