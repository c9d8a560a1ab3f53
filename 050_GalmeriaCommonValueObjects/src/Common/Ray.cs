/*
 * Describes a half-line as a starting point plus a unit direction vector.
 */
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Ray
    {
        public Ray(in Position3D origin, in Vector3 direction)
        {
            // A direction within 1e-5 of zero fails the precondition before normalizing.
            Guard.ThrowIf.Precondition.Failed(!direction.IsZero(1e-5), "!direction.IsZero()");
            Origin = origin;
            Direction = direction.Normalize(ZeroVectorStrategy.Throw, 1e-5);
        }

        public Position3D Origin { get; }
        public Vector3 Direction { get; }
    }
}
