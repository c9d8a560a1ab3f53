namespace Galmeria.Common.ValueObjects.Common
{
    public sealed partial class Plane3D
    {
        /// <summary>
        /// Builds the plane through <paramref name="origin"/> with the given normal; the distance
        /// is the origin projected onto the normal.
        /// </summary>
        public Plane3D(in Position3D origin, in Vector3 normal)
        {
            Origin = origin;
            Normal = normal;
            _distance = normal.DotProduct(origin - Position3D.Zero);
        }
    }
}
