using System;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry
{
    /// <summary>
    /// Represents finder for first intersections of rectangle/ellipse with line on plane.
    /// </summary>
    public static partial class IntersectionsFinder
    {
        /// <summary>
        /// Try to find the parametrization of the line to the first intersection with the plane.
        /// </summary>
        /// <param name="profile">Rectangle/Ellipse.</param>
        /// <param name="height">Profile height.</param>
        /// <param name="width">Profile width.</param>
        /// <param name="lineOrigin">The start point of the line through which the intersection is searched.</param>
        /// <param name="lineDirection">Line direction.</param>
        /// <param name="result">The result of finding the first intersection of the line with the shape.</param>
        /// <returns>If the calculations were successful, returns true.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Profile type is unknown.</exception>
        /// <exception cref="Prisarix.Common.Exceptions.ArgumentIsNullException">
        /// <paramref name="height"/> is null or <paramref name="width"/> is null.
        /// </exception>
        public static bool TryFindLineParametrizationToFirstIntersectionOnPlane(in PipeProfileType profile, Length height, Length width,
            in Position3D lineOrigin, in SpaceVector lineDirection, out double result)
        {
            Guard.ThrowIf.Argument
                .IsNull(height)
                .ThrowIf.Argument
                .IsNull(width);

            // A direction with no X or Y component is perpendicular to the plane and never crosses
            // the profile outline, so no parametrization is reported.
            if (lineDirection.X.Equals(Meter.Zero, Meter.Epsilon) &&
                lineDirection.Y.Equals(Meter.Zero, Meter.Epsilon))
            {
                result = 0;
                return false;
            }

            return profile switch
            {
                PipeProfileType.Ellipse =>
                    TryFindLineParametrizationToFirstEllipseIntersectionOnPlane(height, width, lineOrigin, lineDirection, out result),

                PipeProfileType.Rect =>
                    TryFindLineParametrizationToFirstRectangleIntersectionOnPlane(height, width, lineOrigin, lineDirection, out result),

                _ => throw new ArgumentOutOfRangeException(nameof(profile), profile, null)
            };
        }

        private static bool TrySolveQuadraticEquation(double A, double B, double C, out double root1, out double root2)
        {
            // A zero leading coefficient would make the equation linear and divide by zero below,
            // so it is rejected.
            Guard.ThrowIf.Argument.IsZero(A);

            var discriminant = Math.Pow(B, 2) - 4 * A * C;
            if (discriminant < 0)
            {
                root1 = 0;
                root2 = 0;
                return false;
            }

            // With A > 0, root1 is the smaller root; with a zero discriminant both roots are
            // equal.
            root1 = (-B - Math.Sqrt(discriminant)) / (2 * A);
            root2 = (-B + Math.Sqrt(discriminant)) / (2 * A);
            return true;
        }

        /// <summary>
        /// Returns k with resultVector = k · lineDirection, dividing by whichever of X or Y is
        /// non-zero to avoid division by zero.
        /// </summary>
        private static double GetMultiplierOfCollinearVectors(SpaceVector lineDirection, SpaceVector resultVector)
        {
            if (lineDirection.X.Equals(Meter.Zero, Meter.Epsilon))
            {
                if (lineDirection.Y.Equals(Meter.Zero, Meter.Epsilon))
                {
                    throw new ArgumentException("X and Y is zero");
                }

                return resultVector.Y / lineDirection.Y;
            }

            return resultVector.X / lineDirection.X;
        }
    }
}
