using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Geometry
{
    public static partial class PlaneGeometryHelper
    {
        private const double DirectionEpsilon = 1e-5;

        private static readonly double DistanceEpsilon = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);

        /// <summary>
        /// Distance from the plane through <paramref name="planePoint"/> with normal <paramref name="planeNormal"/> to
        /// <paramref name="target"/>: positive on the side the normal points to.
        /// </summary>
        public static Meter GetSignDistanceToPlane(Position3D planePoint, Vector3 planeNormal, Position3D target)
        {
            return planeNormal.Normalize().DotProduct(target - planePoint);
        }

        public static Meter GetDistanceFromPointToPlane(Position3D planePoint, Vector3 planeNormal, Position3D target)
        {
            return ValueObjectsAccess.Meter.FromMeter(Math.Abs(ValueObjectsAccess.Meter.ValueInMeter(GetSignDistanceToPlane(planePoint, planeNormal, target))));
        }

        /// <summary>
        /// The point where the lines along the two rays cross. False when they are parallel, coincide or pass each
        /// other without meeting.
        /// </summary>
        public static bool TryGetSingleIntersectionPointForTwoRays(Position3D first, Vector3 firstDirection,
            Position3D second, Vector3 secondDirection, out Position3D result)
        {
            result = default;
            if (GetNumberOfIntersectionPoints(first, firstDirection, second, secondDirection) != NumberOfIntersectionPoints.One)
            {
                return false;
            }

            // first + t·d1 lies on the second line where ((second − first) × d2)·(d1 × d2) = t·|d1 × d2|².
            var toSecond = (second - first).ToVector3();
            var normal = firstDirection.CrossProduct(secondDirection);
            var t = toSecond.CrossProduct(secondDirection).DotProduct(normal) / normal.SquaredLength();

            result = first + firstDirection * ValueObjectsAccess.Meter.FromMeter(t);
            return true;
        }

        internal static NumberOfIntersectionPoints GetNumberOfIntersectionPoints(Position3D first, Vector3 firstDirection,
            Position3D second, Vector3 secondDirection)
        {
            var firstUnit = firstDirection.Normalize();
            var toSecond = (second - first).ToVector3();

            if (firstUnit.IsParallel(secondDirection.Normalize(), DirectionEpsilon))
            {
                // Parallel lines either lie on one another or never meet.
                return firstUnit.CrossProduct(toSecond).Length() <= DistanceEpsilon
                    ? NumberOfIntersectionPoints.Infinity
                    : NumberOfIntersectionPoints.Zero;
            }

            // Lines that are not parallel meet when they lie in one plane.
            var normal = firstUnit.CrossProduct(secondDirection.Normalize()).Normalize();
            return Math.Abs(normal.DotProduct(toSecond)) <= DistanceEpsilon
                ? NumberOfIntersectionPoints.One
                : NumberOfIntersectionPoints.Zero;
        }
    }
}
