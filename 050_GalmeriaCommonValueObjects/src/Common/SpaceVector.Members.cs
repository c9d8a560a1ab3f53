using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct SpaceVector
    {
        /// <summary>
        /// The cosine of the angle in metre values, with the rules of <see cref="Vector3.CosAngleTo"/>:
        /// clamped to [-1, 1], and 1 when either vector is zero.
        /// </summary>
        [Pure]
        public double CosAngleTo(in SpaceVector other) => (this / OneMeter).CosAngleTo(other / OneMeter);
    }
}
